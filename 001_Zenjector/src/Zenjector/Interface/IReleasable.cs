using System.Collections.Generic;

namespace Zenjector.Interface
{
	/// <summary>
	/// An object the factory can release. Release frees the object's own resources and returns the
	/// children to release after it, or null when there are none.
	/// </summary>
	public interface IReleasable
	{
		IList<IReleasable> Release();
	}
}
