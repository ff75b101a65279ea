using System;

namespace Zenjector.Attributes
{
	/// <summary>
	/// Marks an interface whose calls may be wrapped (recorded or replayed); it changes nothing by
	/// itself.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface)]
	public class Wrappable : Attribute
	{
	}
}
