// Stand-in for the Zenject DI container: marks fields and properties filled after construction.
using System;

namespace Zenject
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Constructor)]
	public class InjectAttribute : Attribute
	{
	}
}
