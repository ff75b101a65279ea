using System;
using Zenjector.Impl;

namespace Zenjector.Interface
{
	/// <summary>
	/// A component with an enabled flag and its owning TestableGameObject.
	/// </summary>
	public interface ITestableComponent
	{
		bool Enabled { get; set; }

		TestableGameObject Obj { get; }

		T CreateSpecifyTargetValue<T>(Specify attribute, Type memberType) where T : class, ITestableComponent;
	}
}
