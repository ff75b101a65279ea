// Stand-in for the Zenject DI container: the context of one injection (what is asked for, into what, and from where).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zenject
{
	public delegate bool BindingCondition(InjectContext context);

	public class InjectContext
	{
		public InjectContext(DiContainer container, Type memberType) : this(container, memberType, null)
		{
		}

		public InjectContext(DiContainer container, Type memberType, object identifier)
		{
			Container = container;
			MemberType = memberType;
			Identifier = identifier;
		}

		public DiContainer Container { get; private set; }

		/// <summary>The id asked for, null for a plain request.</summary>
		public object Identifier { get; internal set; }

		/// <summary>The type asked for: the declared type of the parameter or member.</summary>
		public Type MemberType { get; internal set; }

		/// <summary>The type being built that receives the value; null for a direct resolve.</summary>
		public Type ObjectType { get; internal set; }

		/// <summary>The injected constructor parameter, field or property; null for a direct resolve.</summary>
		public ICustomAttributeProvider Info { get; internal set; }

		/// <summary>The context of the object that receives the value.</summary>
		public InjectContext ParentContext { get; internal set; }

		/// <summary>Every enclosing context, nearest first.</summary>
		public IEnumerable<InjectContext> ParentContexts
		{
			get
			{
				for (var context = ParentContext; context != null; context = context.ParentContext) {
					yield return context;
				}
			}
		}

		internal bool Optional { get; set; }

		internal InjectContext CreateSubContext(Type memberType, Type objectType, ICustomAttributeProvider info)
		{
			return new InjectContext(Container, memberType) { ObjectType = objectType, Info = info, ParentContext = this };
		}

		internal InjectContext WithMemberType(Type memberType)
		{
			return new InjectContext(Container, memberType, Identifier)
				{ ObjectType = ObjectType, Info = Info, ParentContext = ParentContext, Optional = Optional };
		}

		public override string ToString()
		{
			var text = MemberType + (Identifier == null ? "" : " (id " + Identifier + ")");
			return ObjectType == null ? text : text + " into " + ObjectType;
		}
	}
}
