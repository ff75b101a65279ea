namespace Zenjector.Interface
{
	/// <summary>
	/// A value of T that may be absent, reported by HasValue.
	/// </summary>
	public interface ILazySpecify<T>
	{
		bool HasValue { get; }

		T Value { get; }
	}
}
