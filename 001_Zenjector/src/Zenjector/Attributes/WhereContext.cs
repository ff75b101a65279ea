using System;

namespace Zenjector.Attributes
{
	public enum ProjectContext
	{
		Game
	}

	/// <summary>
	/// Marks an interface as bound only in the given context; it changes nothing by itself.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface)]
	public class WhereContextAttribute : Attribute
	{
		public WhereContextAttribute(ProjectContext context)
		{
			Context = context;
		}

		public ProjectContext Context { get; private set; }
	}
}
