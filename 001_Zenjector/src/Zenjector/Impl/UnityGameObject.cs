/*
 * Backs TestableGameObject with a real Unity GameObject, reading and writing its state directly.
 * The constructor attaches a UnityGameObjectBridge, so when Unity destroys the GameObject the
 * wrapper's Destroy still runs its components' OnDestroy.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Zenjector.Impl
{
	public class UnityGameObject : TestableGameObject
	{
		public UnityGameObject(GameObject obj) : base(new UnityTransform(obj))
		{
			this.obj = obj;
			var bridge = obj.AddComponent<UnityGameObjectBridge>();
			bridge.wrapping = this;
		}

		public override bool activeInHierarchy
		{
			get { return obj.activeInHierarchy; }
		}

		public override bool activeSelf
		{
			get { return obj.activeSelf; }
		}

		public override BoxCollider BoxCollider
		{
			// The cast yields null when there is no collider and throws when the collider is of
			// another kind.
			get { return (BoxCollider) collider; }
		}

		public override Collider collider
		{
			get { return obj.GetComponent<Collider>(); }
		}

		public GameObject obj { get; }

		public override int layer
		{
			get { return obj.layer; }
			set { obj.layer = value; }
		}

		public override string name
		{
			get { return obj.name; }
			set { obj.name = value; }
		}

		public override void Destroy()
		{
			base.Destroy();
			UnityEngine.Object.Destroy(obj);
		}

		public override void SetActive(bool value)
		{
			obj.SetActive(value);
		}
	}
}
