namespace Planet.Tools
{
	public static class StringTools
	{
		/// <summary>
		/// The parts joined in order with nothing between them.
		/// </summary>
		public static string ConcatenateStrings(params string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
