using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Tools
{
	/// <summary>
	/// Converts between screen pixels and density-independent pixels (dp), one dp being a pixel
	/// of a 160 dpi screen: dp = px * 160 / Screen.dpi.
	/// </summary>
	public static class DisplayMetricsUtil
	{
		private const float BaseDpi = 160f;

		/// <summary>
		/// Pixels per dp of this screen; a screen that reports no dpi counts as 160 dpi.
		/// </summary>
		private static float Density
		{
			get { return Screen.dpi > 0 ? Screen.dpi / BaseDpi : 1f; }
		}

		public static float PixelToDp(float px)
		{
			return px / Density;
		}

		private static float DpToPixel(float dp)
		{
			return dp * Density;
		}

		public static Vector2i DpToPixelRound(Vector2i dp)
		{
			return new Vector2i(Mathf.RoundToInt(DpToPixel(dp.X)), Mathf.RoundToInt(DpToPixel(dp.Z)));
		}
	}
}
