namespace Planet.Enums
{
	public static class LangResourcesExtensions
	{
		/// <summary>
		/// The text of this key in the given sheet, as LangResources.Get reads it.
		/// </summary>
		public static string Get(this string key, string sheetTitle)
		{
			return LangResources.Get(key, sheetTitle);
		}
	}
}
