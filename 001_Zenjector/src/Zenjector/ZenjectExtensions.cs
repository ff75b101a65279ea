/*
 * Extends Zenject bindings with custom providers and extra conditions, and exposes a static entry
 * point to the container. Release clears cached instances of an object's type, and the ToProvider
 * methods delegate creation to an ICustomProvider. The When methods match on the injection target
 * or its parent contexts. Zenjector stores the container when constructed, so code outside
 * injection, such as TestableComponent, can resolve types statically.
 */
using System;
using System.Linq;
using ModestTree;
using Zenject;
using Zenjector.Module;

namespace Zenjector
{
	public static class ZenjectExtensions
	{
		public static void Release(this DiContainer container, object releasable)
		{
			var implementedInterfaces = releasable.GetType().GetInterfaces();
			// Requires the object's type to implement at least one interface; the first one
			// becomes the contract of the lookup context.
			var context = new InjectContext(container, implementedInterfaces[0]);

			var cachedProviders = container.AllProviders.OfType<CachedProvider>().Where(x => x.GetInstanceType(context) == releasable.GetType());
			foreach (var externalCachedProvider in cachedProviders) {
				externalCachedProvider.ClearCache();
			}
		}

		public static ScopeConcreteIdArgConditionCopyNonLazyBinder ToProvider<TContract, TProvider>(this ConcreteIdBinderGeneric<TContract> t)
			where TProvider : ICustomProvider<TContract>
		{
			// The provider is resolved from the injecting container on every resolve and is then
			// asked for the instance with the full context.
			return t.FromMethod(c => c.Container.Resolve<TProvider>().CreateInstance(c));
		}

		public static ScopeConcreteIdArgConditionCopyNonLazyBinder ToProviderId<TContract, TProvider>(this ConcreteIdBinderGeneric<TContract> t, string id)
			where TProvider : ICustomProvider<TContract>
		{
			return t.FromMethod(c => c.Container.ResolveId<TProvider>(id).CreateInstance(c));
		}

		public static CopyNonLazyBinder WhenAnyAncestorInjectInto<T>(this ConditionCopyNonLazyBinder binder)
		{
			Type type = typeof(T);
			return binder.When(context => type.IsAssignableFrom(context.ObjectType) || context.ParentContexts.Any(pc => type.IsAssignableFrom(pc.ObjectType)));
		}

		public static CopyNonLazyBinder WhenAnyParentNamed(this ArgConditionCopyNonLazyBinder binder, string name)
		{
			return binder.When(a => a.ParentContexts.Any(c => (string)c.Identifier == name));
		}

		public static CopyNonLazyBinder WhenAnyParentNamedExceptWhenInjectedInto<TExcept>(this ArgConditionCopyNonLazyBinder binder, string name)
		{
			Type exceptType = typeof(TExcept);
			// Matches when a parent context has the given identifier and the object being injected
			// into is unknown or does not derive from TExcept.
			var bindingCondition = new BindingCondition(a => a.ParentContexts
					.Any(c => (string)c.Identifier == name && (a.ObjectType == null || !a.ObjectType.DerivesFromOrEqual(exceptType))));
			return binder.When(bindingCondition);
		}

		public static CopyNonLazyBinder WhenTargetHas(this ArgConditionCopyNonLazyBinder binder, Type attributeType, bool inherit = false)
		{
			return binder.When(context => context.Info.IsDefined(attributeType, inherit));
		}
	}

	public class Zenjector
	{
		/// <summary>
		/// Because the container is static, the static members work only after an instance has been
		/// constructed, and a later instance replaces the container for all callers.
		/// </summary>
		private static DiContainer _container;

		public Zenjector(DiContainer container)
		{
			_container = container;
		}

		public static Type ResolveType(Type type)
		{
			return _container.ResolveType(type);
		}

		public static T Resolve<T>()
		{
			return _container.Resolve<T>();
		}

		public static T TryResolveId<T>(string id) where T : class
		{
			return _container.TryResolveId<T>(id);
		}

		public static T CreateOrDefault<T>(string name) where T : class
		{
			T returnValue = _container.TryResolveId<T>(name);
			if (returnValue == null)
				returnValue = _container.ResolveId<T>(null);

			return returnValue;
		}

		public static object Resolve(Type type)
		{
			return _container.Resolve(type);
		}
	}
}
