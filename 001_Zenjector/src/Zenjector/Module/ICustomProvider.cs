using Zenject;

namespace Zenjector.Module
{
	/// <summary>
	/// Builds the value for one injection from its context.
	/// </summary>
	public interface ICustomProvider<T>
	{
		T CreateInstance(InjectContext context);
	}
}
