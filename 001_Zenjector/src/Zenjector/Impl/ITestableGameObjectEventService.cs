using System;
using Zenjector.Interface;

namespace Zenjector.Impl
{
	/// <summary>
	/// Reports when the object it is set on is enabled or disabled.
	/// </summary>
	public interface ITestableGameObjectEventService : IReleasable
	{
		event Action Disabled;
		event Action Enabled;

		void SetTestableGameObject(TestableGameObject obj);
	}
}
