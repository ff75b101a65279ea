// Stand-in for the Zenject DI container: the container, which holds the bindings and builds
// objects by constructor injection, then fills their [Inject] fields and properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Zenject
{
	public class DiContainer
	{
		private readonly List<BindInfo> _bindings = new List<BindInfo>();
		private readonly List<Type> _building = new List<Type>();
		private readonly Dictionary<object, object> _singletons = new Dictionary<object, object>();

		public DiContainer()
		{
			_bindings.Add(new BindInfo(this, typeof(DiContainer)) { Provider = new InstanceProvider(this) });
		}

		public IEnumerable<IProvider> AllProviders
		{
			get { return _bindings.Select(b => b.Provider).ToList(); }
		}

		public ConcreteIdBinderGeneric<TContract> Bind<TContract>()
		{
			return new ConcreteIdBinderGeneric<TContract>(AddBinding(typeof(TContract)));
		}

		public ConcreteIdBinderNonGeneric Bind(Type contractType)
		{
			return new ConcreteIdBinderNonGeneric(AddBinding(contractType));
		}

		public void Install<TInstaller>() where TInstaller : InstallerBase, new()
		{
			Install(new TInstaller());
		}

		public object Resolve(Type contractType)
		{
			return Resolve(new InjectContext(this, contractType));
		}

		public TContract Resolve<TContract>()
		{
			return (TContract) Resolve(typeof(TContract));
		}

		public TContract ResolveId<TContract>(object identifier)
		{
			return (TContract) Resolve(new InjectContext(this, typeof(TContract), identifier));
		}

		/// <summary>
		/// Null when nothing is bound under the id.
		/// </summary>
		public TContract TryResolveId<TContract>(object identifier) where TContract : class
		{
			return (TContract) Resolve(new InjectContext(this, typeof(TContract), identifier) { Optional = true });
		}

		/// <summary>
		/// The concrete type the binding for the type would build; for an open generic type, the
		/// open concrete type.
		/// </summary>
		public Type ResolveType(Type contractType)
		{
			var context = new InjectContext(this, contractType);
			return FindBinding(context).Provider.GetInstanceType(context);
		}

		internal IProvider CreateProvider(BindInfo bindInfo)
		{
			var creator = new CreatingProvider(bindInfo);
			switch (bindInfo.Scope) {
				case BindScope.Single:
					return new CachedProvider(creator, bindInfo.ConcreteType, _singletons);
				case BindScope.Cached:
					return new CachedProvider(creator, bindInfo.ConcreteType, new Dictionary<object, object>());
				default:
					return creator;
			}
		}

		internal void Install(InstallerBase installer)
		{
			installer.Container = this;
			installer.InstallBindings();
		}

		/// <summary>
		/// Builds the instance of every binding marked NonLazy, in binding order.
		/// </summary>
		internal void ResolveNonLazy()
		{
			foreach (var binding in _bindings.Where(b => b.NonLazy).ToList()) {
				binding.Provider.GetInstance(new InjectContext(this, binding.ContractType, binding.Identifier));
			}
		}

		/// <summary>
		/// One binding must match; where several do, the one with a condition wins over those
		/// without. With no binding, a LazyInject&lt;T&gt; is made for T and a list collects every
		/// binding of its element type.
		/// </summary>
		internal object Resolve(InjectContext context)
		{
			var matches = FindMatches(context);
			if (matches.Count == 0) {
				var type = context.MemberType;
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(LazyInject<>)) {
					return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null,
						new object[] { context.WithMemberType(type.GetGenericArguments()[0]) }, null);
				}
				if (IsListType(type)) {
					return ResolveList(context.WithMemberType(type.GetGenericArguments()[0]));
				}
				if (context.Optional) {
					return null;
				}
				throw new InvalidOperationException("Unable to resolve " + Describe(context));
			}
			return PickOne(matches, context).Provider.GetInstance(context);
		}

		internal object Instantiate(Type concreteType, object[] arguments, InjectContext context)
		{
			if (concreteType == null || concreteType.IsAbstract || concreteType.IsGenericTypeDefinition) {
				throw new InvalidOperationException("Cannot build " + concreteType + " for " + Describe(context));
			}
			if (_building.Contains(concreteType)) {
				throw new InvalidOperationException("Circular dependency on " + concreteType + " for " + Describe(context));
			}
			_building.Add(concreteType);
			try {
				var constructor = ChooseConstructor(concreteType);
				var parameters = constructor.GetParameters();
				var unusedArguments = new List<object>(arguments);
				var values = new object[parameters.Length];
				for (var i = 0; i < parameters.Length; i++) {
					var parameter = parameters[i];
					var index = unusedArguments.FindIndex(a => parameter.ParameterType.IsInstanceOfType(a));
					if (index >= 0) {
						values[i] = unusedArguments[index];
						unusedArguments.RemoveAt(index);
						continue;
					}
					var subContext = context.CreateSubContext(parameter.ParameterType, concreteType, parameter);
					if (parameter.HasDefaultValue && FindMatches(subContext).Count == 0 && !IsListType(parameter.ParameterType)) {
						values[i] = parameter.DefaultValue;
						continue;
					}
					values[i] = Resolve(subContext);
				}
				object instance;
				try {
					instance = constructor.Invoke(values);
				}
				catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
				InjectMembers(instance, concreteType, context);
				return instance;
			}
			finally {
				_building.Remove(concreteType);
			}
		}

		private BindInfo AddBinding(Type contractType)
		{
			var bindInfo = new BindInfo(this, contractType);
			_bindings.Add(bindInfo);
			return bindInfo;
		}

		/// <summary>
		/// The public constructors are taken first; a type with none is built through its
		/// non-public ones.
		/// </summary>
		private static ConstructorInfo ChooseConstructor(Type type)
		{
			var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public);
			if (constructors.Length == 0) {
				constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic);
			}
			if (constructors.Length == 1) {
				return constructors[0];
			}
			var marked = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false));
			if (marked != null) {
				return marked;
			}
			if (constructors.Length == 0) {
				throw new InvalidOperationException(type + " has no constructor");
			}
			return constructors.OrderByDescending(c => c.GetParameters().Length).First();
		}

		private static string Describe(InjectContext context)
		{
			return string.Join(" <- ", new[] { context }.Concat(context.ParentContexts).Select(c => c.ToString()));
		}

		private BindInfo FindBinding(InjectContext context)
		{
			var matches = FindMatches(context);
			if (matches.Count == 0) {
				throw new InvalidOperationException("Unable to resolve " + Describe(context));
			}
			return PickOne(matches, context);
		}

		/// <summary>
		/// Bindings of the requested type itself; only where there are none, those of its open
		/// generic type.
		/// </summary>
		private List<BindInfo> FindMatches(InjectContext context)
		{
			var type = context.MemberType;
			var matches = _bindings.Where(b => b.ContractType == type && IsMatch(b, context)).ToList();
			if (matches.Count == 0 && type.IsGenericType && !type.IsGenericTypeDefinition) {
				var definition = type.GetGenericTypeDefinition();
				matches = _bindings.Where(b => b.ContractType == definition && IsMatch(b, context)).ToList();
			}
			return matches;
		}

		private static bool IsMatch(BindInfo binding, InjectContext context)
		{
			return Equals(binding.Identifier, context.Identifier) && (binding.Condition == null || binding.Condition(context));
		}

		private void InjectMembers(object instance, Type type, InjectContext context)
		{
			// Only [Inject] fields and properties are filled here, while Zenject also calls
			// [Inject] methods.
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// Most derived first, so an overridden property is filled once.
			var filledProperties = new HashSet<MethodInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (var field in t.GetFields(flags).Where(f => f.IsDefined(typeof(InjectAttribute), true))) {
					field.SetValue(instance, Resolve(context.CreateSubContext(field.FieldType, type, field)));
				}
				foreach (var property in t.GetProperties(flags).Where(p => Attribute.IsDefined(p, typeof(InjectAttribute), true))) {
					var setter = property.GetSetMethod(true);
					if (setter == null || !filledProperties.Add(setter.GetBaseDefinition())) {
						continue;
					}
					property.SetValue(instance, Resolve(context.CreateSubContext(property.PropertyType, type, property)), null);
				}
			}
		}

		private static bool IsListType(Type type)
		{
			if (!type.IsGenericType) {
				return false;
			}
			var definition = type.GetGenericTypeDefinition();
			return definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>);
		}

		private static BindInfo PickOne(List<BindInfo> matches, InjectContext context)
		{
			if (matches.Count == 1) {
				return matches[0];
			}
			var conditional = matches.Where(b => b.Condition != null).ToList();
			if (conditional.Count == 1) {
				return conditional[0];
			}
			throw new InvalidOperationException("Found " + matches.Count + " bindings for " + Describe(context));
		}

		private object ResolveList(InjectContext elementContext)
		{
			var list = (System.Collections.IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(elementContext.MemberType));
			foreach (var binding in FindMatches(elementContext)) {
				list.Add(binding.Provider.GetInstance(elementContext));
			}
			return list;
		}
	}
}
