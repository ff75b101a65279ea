// Stand-in for the Zenject DI container: a dependency resolved on first read of Value.
using System;

namespace Zenject
{
	public class LazyInject<T>
	{
		private readonly InjectContext _context;
		private T _value;

		internal LazyInject(InjectContext context)
		{
			_context = context;
		}

		public bool HasValue { get; private set; }

		public T Value
		{
			get
			{
				if (!HasValue) {
					_value = (T) _context.Container.Resolve(_context);
					HasValue = true;
				}
				return _value;
			}
		}
	}
}
