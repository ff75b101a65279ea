using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zenject;
using Zenjector.Impl;
using Zenjector.Interface;
using Factory = Zenjector.Factory;
using TestableComponent = Zenjector.TestableComponent;

namespace Planet.Tests.Zenjector
{
	/// <summary>
	/// Covers Factory release, GenericFactory id fallback and TestableComponent wiring and
	/// teardown.
	/// </summary>
	public class ZenjectorTests
	{
		[Fact]
		public void FactoryReleaseGoesDepthFirstAndSkipsNullChild()
		{
			var order = new List<string>();
			var grandchild = new Node("grandchild", order);
			// The null child must be skipped, not released or dereferenced.
			var parent = new Node("parent", order, new Node("child", order, grandchild), null, new Node("second", order));

			new Factory(new DiContainer()).Release(parent);

			// The child's whole subtree is released before the next sibling.
			Assert.Equal(new[] { "parent", "child", "grandchild", "second" }, order);
		}

		[Fact]
		public void FactoryReleaseClearsTheCachedInstance()
		{
			var container = new DiContainer();
			container.Bind<IReleasable>().To<Plain>().AsCached();
			var first = container.Resolve<IReleasable>();

			// Releasing a cached instance makes the next resolve build a new one.
			new Factory(container).Release(first);

			Assert.NotSame(first, container.Resolve<IReleasable>());
		}

		[Fact]
		public void GenericFactoryCreateOrDefaultFallsBackToTheBindingWithoutId()
		{
			var container = new DiContainer();
			container.Bind<IReleasable>().To<Plain>().AsTransient();
			container.Bind<IReleasable>().WithId("named").To<Named>().AsTransient();
			var factory = new global::Zenjector.GenericFactory<IReleasable>(container);

			Assert.IsType<Named>(factory.CreateOrDefault("named"));
			// An id with no binding falls back to the binding without an id.
			Assert.IsType<Plain>(factory.CreateOrDefault("missing"));
		}

		[Fact]
		public void TestableComponentFillsSpecifyMembersFromChildren()
		{
			var root = new GameObject("SpecifyRoot");
			var label = new GameObject("Label");
			label.transform.SetParent(root.transform, false);
			var marker = label.AddComponent<Marker>();
			// Empty has no Marker, so CreateIfMissing has to add one.
			new GameObject("Empty").transform.SetParent(root.transform, false);

			var component = new SpecifiedComponent(new UnityGameObject(root));

			Assert.Same(marker, component.Label);
			Assert.Same(label, component.LabelObject);
			Assert.NotNull(component.Created);
			Assert.Equal("Empty", component.Created.gameObject.name);
			Assert.Contains(marker, component.All);
		}

		[Fact]
		public void TestableGameObjectDestroyNotifiesComponentsOnce()
		{
			var go = new GameObject("DestroyOnce");
			var obj = new UnityGameObject(go);
			var component = new CountingComponent(obj);

			obj.Destroy();
			obj.Destroy();
			// The engine tearing the object down calls Destroy once more through the bridge.
			Object.DestroyImmediate(go);

			Assert.Equal(1, component.Destroyed);
			Assert.Null(obj.GetComponent<CountingComponent>());
		}

		private class Node : IReleasable
		{
			private readonly string _name;
			private readonly List<string> _order;
			private readonly IReleasable[] _children;

			public Node(string name, List<string> order, params IReleasable[] children)
			{
				_name = name;
				_order = order;
				_children = children;
			}

			public IList<IReleasable> Release()
			{
				_order.Add(_name);
				// Leaves return null, so Release has to accept null as no children.
				return _children.Length == 0 ? null : _children;
			}
		}

		private class Plain : IReleasable
		{
			public IList<IReleasable> Release()
			{
				return null;
			}
		}

		private class Named : Plain
		{
		}

		public class Marker : MonoBehaviour
		{
		}

		private class SpecifiedComponent : TestableComponent
		{
			[Specify("Label")] private Marker _label;
			[Specify("Label")] private GameObject _labelObject;
			[Specify("Empty", CreateIfMissing = true)] private Marker _created;
			[Specify] private Marker[] _all;

			public SpecifiedComponent(global::Zenjector.TestableGameObject obj) : base(obj)
			{
			}

			public Marker Label => _label;
			public GameObject LabelObject => _labelObject;
			public Marker Created => _created;
			public Marker[] All => _all;
		}

		private class CountingComponent : TestableComponent
		{
			public CountingComponent(global::Zenjector.TestableGameObject obj) : base(obj)
			{
			}

			public int Destroyed { get; private set; }

			public override void OnDestroy()
			{
				Destroyed++;
			}
		}
	}
}
