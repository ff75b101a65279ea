using System;

namespace Zenjector.Interface
{
	/// <summary>
	/// Creates objects by runtime or generic type; Release takes IReleasable objects.
	/// </summary>
	public interface IFactory
	{
		object Create(Type type);

		T Create<T>();

		void Release(IReleasable releasable);
	}
}
