/*
 * Provides the container-backed object model that Zenjector components run on. Factory and
 * GenericFactory resolve objects from a DiContainer and release them depth first, clearing cached
 * bindings. TestableGameObject keeps a list of components that register themselves when
 * constructed. TestableComponent fills its non-public members marked with Specify from the Unity
 * hierarchy and builds missing values through constructor injection. LazySpecify defers that
 * building until its Value is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenject;
using Zenjector.Interface;
using Zenjector.Module;
using Zenjector.Impl;
using UnityEngine;
using Object = UnityEngine.Object;
using Component = UnityEngine.Component;

namespace Zenjector
{
	public class Factory : IFactory
	{
		public Factory(DiContainer container)
		{
			Container = container;
		}

		protected DiContainer Container { get; private set; }

		public object Create(Type type)
		{
			return Container.Resolve(type);
		}

		public T Create<T>()
		{
			return Container.Resolve<T>();
		}

		/// <summary>
		/// Walks children before their parent: each releasable's Release returns what it owns,
		/// those are released recursively, and only then is the parent's cached binding cleared.
		/// </summary>
		public void Release(IReleasable releasable)
		{
			if (releasable == null) {
				return;
			}
			var children = releasable.Release();
			if (children != null) {
				foreach (var child in children) {
					if (child == null) {
						// A null child is logged together with the whole child list, and the
						// recursive call then returns at once on it.
						Debug.LogError(
							"Trying to release null! Parent: " + releasable + ", children:" + string.Join(";", Array.ConvertAll(children.ToArray(), i => i == null ? "null" : i.ToString())));
					}
					Release(child);
				}
			}
			// The container extension clears every cached provider whose instance type is exactly
			// this object's type.
			Container.Release(releasable);
		}
	}

	public class GenericFactory<T> : Factory, IGenericFactory<T> where T : class
	{
		public GenericFactory(DiContainer container) : base(container)
		{
		}

		public virtual T Create()
		{
			return Container.Resolve<T>();
		}

		public T Create(string name)
		{
			return Container.ResolveId<T>(name);
		}

		public T CreateOrDefault(string name)
		{
			T returnValue = Container.TryResolveId<T>(name);
			if (returnValue == null)
				returnValue = Create((string) null);
			return returnValue;
		}
	}

	/// <summary>
	/// Abstract game object whose components live in a plain list in registration order; subclasses
	/// supply activity, layer, name and colliders.
	/// </summary>
	public abstract class TestableGameObject
	{
		private readonly List<TestableComponent> _components = new List<TestableComponent>();

		protected TestableGameObject(ITransform transform)
		{
			Transform = transform;
		}

		public abstract bool activeInHierarchy { get; }
		public abstract bool activeSelf { get; }
		public abstract BoxCollider BoxCollider { get; }
		public abstract Collider collider { get; }
		public bool destroyed { get; private set; }

		public abstract int layer { get; set; }

		public abstract string name { get; set; }
		public ITransform Transform { get; }

		public virtual void Destroy()
		{
			// The destroyed flag makes the teardown run once even when Destroy is called again,
			// for example by the bridge after Unity destroys the GameObject.
			if (destroyed) {
				return;
			}
			foreach (var component in _components) {
				component.OnDestroy();
			}
			destroyed = true;
			_components.Clear();
		}

		/// <summary>
		/// Returns the first match in registration order, or null.
		/// </summary>
		public T GetComponent<T>() where T : class
		{
			for (var i = 0; i < _components.Count; ++i) {
				var component = _components[i];
				if (component is T)
					return component as T;
			}

			return null;
		}

		public List<T> GetComponents<T>() where T : class
		{
			var returnValue = new List<T>();
			for (var i = 0; i < _components.Count; ++i) {
				var component = _components[i];
				if (component is T)
					returnValue.Add(component as T);
			}
			return returnValue;
		}

		public void RegisterComponent(TestableComponent component)
		{
			_components.Add(component);
		}

		public abstract void SetActive(bool value);

		public void UnregisterComponent(TestableComponent component)
		{
			_components.Remove(component);
		}
	}

	public class TestableComponent : ITestableComponent
	{
		private readonly MemberInfo _specifyMemberInfo;
		private readonly Transform _transform;
		private Type _memberType;
		private Specify _specifyAttribute;

		/// <summary>
		/// Registers with its object, then, only for a UnityGameObject, fills each non-public
		/// instance member marked with Specify. Arrays come from components in children, and other
		/// types come from an attached component. If none is attached and CreateIfMissing is set or
		/// the type is an interface, a newly built value is used.
		/// </summary>
		public TestableComponent(TestableGameObject obj)
		{
			enabled = true;
			Obj = obj;
			obj.RegisterComponent(this);

			var go = obj as UnityGameObject;
			if (go == null) {
				return;
			}
			_transform = go.obj.transform;
			// Private fields of base classes are not returned for the derived type, hence the walk
			// up the hierarchy.
			var members = GetMemberInfosIncludingBaseClasses(GetType(), BindingFlags.Instance | BindingFlags.NonPublic);
			for (var i = 0; i < members.Length; i++) {
				if (!members[i].IsDefined(typeof(Specify), false)) {
					continue;
				}
				// The current member, attribute and type are kept in fields because the helper
				// methods read them instead of taking arguments; they are reset after the loop.
				_specifyMemberInfo = members[i];
				_specifyAttribute = _specifyMemberInfo.GetCustomAttributes(typeof(Specify), false)[0] as Specify;
				if (_specifyAttribute == null) {
					Debug.LogError("Missing Specify attribute");
					return;
				}
				var field = _specifyMemberInfo as FieldInfo;
				var prop = _specifyMemberInfo as PropertyInfo;
				if (field == null && prop == null) {
					Debug.LogError("It's either field or propery. Both can't be null");
					return;
				}
				_memberType = (field == null) ? prop.PropertyType : field.FieldType;
				object value;
				if (_memberType.IsArray) {
					value = GetArrayValue(_memberType.GetElementType());
				} else {
					value = GetAttachedComponent();
					if (value == null) {
						if (_specifyAttribute.CreateIfMissing || _memberType.IsInterface) {
							value = CreateMemberValue();
						} else {
							// Without CreateIfMissing, a missing component only raises a warning,
							// and the member is set to null.
							Debug.LogWarning(string.Format("Attention! Component of type {0} was not found in {1}", _memberType, GetType().Name));
						}
					}
				}
				if (field != null) {
					field.SetValue(this, value);
				} else {
					prop.SetValue(this, value, null);
				}
			}
			_specifyAttribute = null;
			_memberType = null;
			_specifyMemberInfo = null;
		}

		public virtual bool Enabled
		{
			get { return Obj.activeSelf; }
			set { Obj.SetActive(value); }
		}

		public TestableGameObject Obj { get; private set; }

		public bool enabled { get; set; }

		/// <summary>
		/// Lets LazySpecify build a value later by reusing the same state fields; it needs
		/// _transform, which only a component on a UnityGameObject has.
		/// </summary>
		public T CreateSpecifyTargetValue<T>(Specify attribute, Type memberType) where T : class, ITestableComponent
		{
			_specifyAttribute = attribute;
			_memberType = memberType;

			return CreateMemberValue() as T;
		}

		public virtual void OnDestroy()
		{
		}

		/// <summary>
		/// Builds the member's value on the GameObject found at the Specify path. Behaviour types
		/// are added as components. Interfaces are first mapped to their bound implementation
		/// through the static Zenjector container, and the result is constructed through the first
		/// public constructor that takes parameters.
		/// </summary>
		private object CreateMemberValue()
		{
			object value = null;
			var isInterface = _memberType.IsInterface;
			var go = _transform.Find(_specifyAttribute.Path).gameObject;
			if (_memberType.IsSubclassOf(typeof(Behaviour))) {
				value = go.AddComponent(_memberType);
			}
			else {
				if (isInterface) {
					var d = _memberType;
					if (d.IsGenericType) {
						// For a generic interface, the open definition is resolved, its
						// implementation reduced to an open definition again and closed over the
						// original type arguments.
						_memberType = Zenjector.ResolveType(_memberType.GetGenericTypeDefinition()).GetGenericTypeDefinition();
						_memberType = _memberType.MakeGenericType(d.GetGenericArguments());
					}
					else {
						_memberType = Zenjector.ResolveType(_memberType);
					}
				}
				foreach (var constructorInfo in _memberType.GetConstructors()) {
					var parameters = constructorInfo.GetParameters();
					// Parameterless constructors are skipped, so a type that has only those yields
					// null.
					if (parameters.Length == 0) continue;
					var parameterValues = new object[parameters.Length];
					for (var i = 0; i < parameters.Length; i++) {
						var parameterInfo = parameters[i];
						// TestableGameObject parameters, including subclasses, always receive a
						// new UnityGameObject for the found GameObject, which attaches another
						// UnityGameObjectBridge to it.
						if (parameterInfo.ParameterType == typeof(TestableGameObject) || parameterInfo.ParameterType.IsSubclassOf(typeof(TestableGameObject)))
							parameterValues[i] = new UnityGameObject(go);
						else if (parameterInfo.ParameterType == typeof(ITestableComponent))
							parameterValues[i] = this;
						else if (parameterInfo.ParameterType == typeof(Specify))
							parameterValues[i] = _specifyAttribute;
						else {
							parameterValues[i] = Zenjector.Resolve(parameterInfo.ParameterType);
						}
					}

					value = Activator.CreateInstance(_memberType, parameterValues);
					break;
				}
			}

			return value;
		}

		private object GetArrayValue(Type arrayType)
		{
			// An empty path searches this object and its children; the components are copied into
			// an array of the exact element type so the member assignment accepts it.
			var components = string.IsNullOrEmpty(_specifyAttribute.Path) ? _transform.GetComponentsInChildren(arrayType) : _transform.Find(_specifyAttribute.Path).GetComponentsInChildren(arrayType);
			var returnValue = Array.CreateInstance(arrayType, components.Length);
			if (components.Length == 0) {
				Debug.LogWarning(string.Format("Attention! No elements for array of type {0} found in {1}", arrayType, GetType().Name));
			}
			for (var i = 0; i < components.Length; i++) {
				returnValue.SetValue(components[i], i);
			}
			return returnValue;
		}

		private object GetAttachedComponent()
		{
			object returnValue = null;
			// With no path, the component is taken from this object itself; with a path, Component
			// types come from the child, other UnityEngine.Object types receive the child's
			// GameObject, and anything else stays null.
			if (string.IsNullOrEmpty(_specifyAttribute.Path)) {
				returnValue = _transform.GetComponent(_memberType);
			}
			else {
				var t = _transform.Find(_specifyAttribute.Path);
				if (t == null) {
					Debug.LogError(string.Format("Attention! Transform wasn't found in path: {1}/{0} for member {2} in type {3}", _specifyAttribute.Path, GetType().Name,
						_specifyMemberInfo.Name, _specifyMemberInfo.DeclaringType));
				}
				else if (_memberType.IsSubclassOf(typeof(Behaviour)) || _memberType.IsSubclassOf(typeof(Component))) {
					returnValue = t.GetComponent(_memberType);
				}
				else if (_memberType.IsSubclassOf(typeof(Object))) {
					returnValue = t.gameObject;
				}
			}

			return returnValue;
		}

		private static MemberInfo[] CopyArray(FieldInfo[] x, PropertyInfo[] y)
		{
			var z = new MemberInfo[x.Length + y.Length];
			x.CopyTo(z, 0);
			y.CopyTo(z, x.Length);
			return z;
		}

		private static void DisplayTypeInfo(Type t)
		{
			Debug.Log(string.Format("\r\n{0}", t));
			Debug.Log(string.Format("\tIs this a generic type definition? {0}", t.IsGenericTypeDefinition));
			Debug.Log(string.Format("\tIs it a generic type? {0}", t.IsGenericType));
			var typeParameters = t.GetGenericArguments();
			Debug.Log(string.Format("\tList type arguments ({0}):", typeParameters.Length));

			foreach (var tParam in typeParameters) {
				Debug.Log(string.Format("\t\t{0}", tParam));
			}
		}

		private static MemberInfo[] GetMemberInfosIncludingBaseClasses(Type type, BindingFlags bindingFlags)
		{
			var fieldInfos = type.GetFields(bindingFlags);
			var propertyInfos = type.GetProperties(bindingFlags);
			var memberInfos = CopyArray(fieldInfos, propertyInfos);

			// If this class doesn't have a base, don't waste any time
			if (type.BaseType == typeof(object)) {
				return memberInfos;
			}

			// Otherwise, walk up the inheritance chain
			var currentBaseType = type;
			var comparer = new FieldInfoComparer();
			// The comparer treats members with the same declaring type and name as one, so a field
			// seen again from a base type is not duplicated; base types contribute fields only,
			// not properties.
			var hashSet = new HashSet<MemberInfo>(memberInfos, comparer);
			while (currentBaseType != typeof(object)) {
				fieldInfos = currentBaseType.GetFields(bindingFlags);
				hashSet.UnionWith(fieldInfos);
				currentBaseType = currentBaseType.BaseType;
			}

			return hashSet.ToArray();
		}

		private class FieldInfoComparer : IEqualityComparer<MemberInfo>
		{
			public bool Equals(MemberInfo x, MemberInfo y)
			{
				return x.DeclaringType == y.DeclaringType && x.Name == y.Name;
			}

			public int GetHashCode(MemberInfo obj)
			{
				return obj.Name.GetHashCode() ^ obj.DeclaringType.GetHashCode();
			}
		}
	}

	/// <summary>
	/// Defers building a Specify value until Value is first read and keeps it afterwards; a null
	/// result is not cached, so the next read tries again.
	/// </summary>
	public class LazySpecify<T> : ILazySpecify<T> where T : class, ITestableComponent
	{
		private readonly ITestableComponent _parent;
		private readonly Specify _specify;

		private T _value;

		public LazySpecify(ITestableComponent parent, Specify specify)
		{
			_parent = parent;
			_specify = specify;
		}

		public bool HasValue => _value != null;

		public T Value => _value ?? (_value = _parent.CreateSpecifyTargetValue<T>(_specify, typeof(T)));
	}
}
