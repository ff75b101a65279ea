namespace Zenjector.Interface
{
	/// <summary>
	/// Adds creation typed as T, with or without a name.
	/// </summary>
	public interface IGenericFactory<T> : IFactory
	{
		T Create();

		T Create(string name);

		T CreateOrDefault(string name);
	}
}
