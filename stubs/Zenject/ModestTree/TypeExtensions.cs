// Stand-in for ModestTree (the helper library shipped with Zenject): type extensions.
using System;

namespace ModestTree
{
	public static class TypeExtensions
	{
		public static bool DerivesFromOrEqual(this Type a, Type b)
		{
			return a == b || b.IsAssignableFrom(a);
		}
	}
}
