// Stand-in for the Zenject DI container: the fluent binder chain that fills in a binding.
using System;

namespace Zenject
{
	internal enum BindScope
	{
		Transient,
		Cached,
		Single
	}

	/// <summary>
	/// One bind statement. The binder chain fills it in; the container builds its provider on
	/// first use.
	/// </summary>
	internal class BindInfo
	{
		private IProvider _provider;

		public BindInfo(DiContainer container, Type contractType)
		{
			Container = container;
			ContractType = contractType;
			ConcreteType = contractType;
			Arguments = new object[0];
		}

		public object[] Arguments { get; set; }
		public Type ConcreteType { get; set; }
		public BindingCondition Condition { get; set; }
		public DiContainer Container { get; private set; }
		public Type ContractType { get; private set; }
		public object Identifier { get; set; }
		public Func<InjectContext, object> Method { get; set; }
		public bool NonLazy { get; set; }
		public BindScope Scope { get; set; }

		public IProvider Provider
		{
			get { return _provider ?? (_provider = Container.CreateProvider(this)); }
			set { _provider = value; }
		}
	}

	public class CopyNonLazyBinder
	{
		internal CopyNonLazyBinder(BindInfo bindInfo)
		{
			BindInfo = bindInfo;
		}

		internal BindInfo BindInfo { get; private set; }

		/// <summary>
		/// The binding is built once the installers have run.
		/// </summary>
		public void NonLazy()
		{
			BindInfo.NonLazy = true;
		}
	}

	public class ConditionCopyNonLazyBinder : CopyNonLazyBinder
	{
		internal ConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
		{
		}

		/// <summary>
		/// The binding serves only requests whose context passes the condition.
		/// </summary>
		public CopyNonLazyBinder When(BindingCondition condition)
		{
			BindInfo.Condition = condition;
			return this;
		}
	}

	public class ArgConditionCopyNonLazyBinder : ConditionCopyNonLazyBinder
	{
		internal ArgConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
		{
		}

		/// <summary>
		/// Values handed to the constructor; each fills the first parameter not yet filled whose
		/// type accepts it.
		/// </summary>
		public ConditionCopyNonLazyBinder WithArguments(params object[] args)
		{
			BindInfo.Arguments = args;
			return this;
		}
	}

	public class ScopeConcreteIdArgConditionCopyNonLazyBinder : ArgConditionCopyNonLazyBinder
	{
		internal ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo bindInfo) : base(bindInfo)
		{
		}

		/// <summary>
		/// One instance per concrete type in the container, shared by every AsSingle binding of it.
		/// </summary>
		public ArgConditionCopyNonLazyBinder AsSingle()
		{
			BindInfo.Scope = BindScope.Single;
			return this;
		}

		/// <summary>
		/// One instance per bind statement.
		/// </summary>
		public ArgConditionCopyNonLazyBinder AsCached()
		{
			BindInfo.Scope = BindScope.Cached;
			return this;
		}

		/// <summary>
		/// A new instance for every request.
		/// </summary>
		public ArgConditionCopyNonLazyBinder AsTransient()
		{
			BindInfo.Scope = BindScope.Transient;
			return this;
		}
	}

	public class ConcreteBinderGeneric<TContract>
	{
		internal ConcreteBinderGeneric(BindInfo bindInfo)
		{
			BindInfo = bindInfo;
		}

		internal BindInfo BindInfo { get; private set; }

		public ScopeConcreteIdArgConditionCopyNonLazyBinder To<TConcrete>() where TConcrete : TContract
		{
			BindInfo.ConcreteType = typeof(TConcrete);
			return new ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo);
		}

		public ScopeConcreteIdArgConditionCopyNonLazyBinder ToSelf()
		{
			BindInfo.ConcreteType = typeof(TContract);
			return new ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo);
		}

		/// <summary>
		/// The method builds the instance from the request's context.
		/// </summary>
		public ScopeConcreteIdArgConditionCopyNonLazyBinder FromMethod(Func<InjectContext, TContract> method)
		{
			BindInfo.ConcreteType = null;
			BindInfo.Method = context => method(context);
			return new ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo);
		}
	}

	public class ConcreteIdBinderGeneric<TContract> : ConcreteBinderGeneric<TContract>
	{
		internal ConcreteIdBinderGeneric(BindInfo bindInfo) : base(bindInfo)
		{
		}

		/// <summary>
		/// The binding then serves only requests made with this id.
		/// </summary>
		public ConcreteBinderGeneric<TContract> WithId(object identifier)
		{
			BindInfo.Identifier = identifier;
			return this;
		}
	}

	/// <summary>
	/// Binds a type given at run time; an open generic contract takes an open generic concrete
	/// type, closed with the arguments of each request.
	/// </summary>
	public class ConcreteIdBinderNonGeneric
	{
		internal ConcreteIdBinderNonGeneric(BindInfo bindInfo)
		{
			BindInfo = bindInfo;
		}

		internal BindInfo BindInfo { get; private set; }

		public ScopeConcreteIdArgConditionCopyNonLazyBinder To(Type concreteType)
		{
			BindInfo.ConcreteType = concreteType;
			return new ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo);
		}

		public ScopeConcreteIdArgConditionCopyNonLazyBinder ToSelf()
		{
			BindInfo.ConcreteType = BindInfo.ContractType;
			return new ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo);
		}
	}
}
