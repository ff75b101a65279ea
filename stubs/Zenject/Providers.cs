// Stand-in for the Zenject DI container: providers, which hand out the instances of a binding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
	public interface IProvider
	{
		/// <summary>The type of the instance the provider gives for this context, or null if unknown.</summary>
		Type GetInstanceType(InjectContext context);

		object GetInstance(InjectContext context);
	}

	/// <summary>
	/// Builds a new instance on every request: the binding's concrete type through the container,
	/// or its method.
	/// </summary>
	internal class CreatingProvider : IProvider
	{
		private readonly BindInfo _bindInfo;

		public CreatingProvider(BindInfo bindInfo)
		{
			_bindInfo = bindInfo;
		}

		public Type GetInstanceType(InjectContext context)
		{
			var concrete = _bindInfo.ConcreteType;
			if (concrete == null || !concrete.IsGenericTypeDefinition) {
				return concrete;
			}
			// An open generic binding is closed with the arguments of the requested type.
			var requested = context.MemberType;
			if (requested != null && requested.IsGenericType && !requested.IsGenericTypeDefinition &&
				requested.GetGenericTypeDefinition() == _bindInfo.ContractType) {
				return concrete.MakeGenericType(requested.GetGenericArguments());
			}
			return requested == _bindInfo.ContractType ? concrete : null;
		}

		public object GetInstance(InjectContext context)
		{
			if (_bindInfo.Method != null) {
				return _bindInfo.Method(context);
			}
			return _bindInfo.Container.Instantiate(GetInstanceType(context), _bindInfo.Arguments, context);
		}
	}

	/// <summary>
	/// Keeps the instance it builds and hands it out again until ClearCache. AsCached bindings
	/// each keep their own cache; the AsSingle bindings of a container share one, keyed by
	/// concrete type.
	/// </summary>
	public class CachedProvider : IProvider
	{
		private readonly Dictionary<object, object> _cache;
		private readonly IProvider _creator;
		private readonly Type _concreteType;

		internal CachedProvider(IProvider creator, Type concreteType, Dictionary<object, object> cache)
		{
			_creator = creator;
			_concreteType = concreteType;
			_cache = cache;
		}

		public Type GetInstanceType(InjectContext context)
		{
			return _creator.GetInstanceType(context);
		}

		public object GetInstance(InjectContext context)
		{
			var key = (object) GetInstanceType(context) ?? this;
			object instance;
			if (!_cache.TryGetValue(key, out instance)) {
				instance = _creator.GetInstance(context);
				_cache[key] = instance;
			}
			return instance;
		}

		/// <summary>
		/// Forgets the kept instance(s), so the next request builds a new one.
		/// </summary>
		public void ClearCache()
		{
			foreach (var key in _cache.Keys.Where(IsOwnKey).ToList()) {
				_cache.Remove(key);
			}
		}

		private bool IsOwnKey(object key)
		{
			if (key == this) {
				return true;
			}
			var type = key as Type;
			if (type == null || _concreteType == null) {
				return false;
			}
			return type == _concreteType ||
				(_concreteType.IsGenericTypeDefinition && type.IsGenericType && type.GetGenericTypeDefinition() == _concreteType);
		}
	}

	internal class InstanceProvider : IProvider
	{
		private readonly object _instance;

		public InstanceProvider(object instance)
		{
			_instance = instance;
		}

		public Type GetInstanceType(InjectContext context)
		{
			return _instance.GetType();
		}

		public object GetInstance(InjectContext context)
		{
			return _instance;
		}
	}
}
