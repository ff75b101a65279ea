/*
 * Converts between Y-axis rotations in degrees and cardinal directions, and derives opposite and
 * perpendicular directions. Angles are folded into the -180 to 180 range and sorted into 90-degree
 * sectors, each centred on one horizontal direction.
 */
using UnityEngine;

namespace Planet.Enums
{
	public static class CardinalDirectionsExtensions
	{
		public static CardinalDirections GetCardinalDirectionByRotation(this float rotY)
		{
			// Mathf.DeltaAngle folds any angle into the -180 to 180 range, so 350 becomes -10 and
			// maps to North.
			rotY = Mathf.DeltaAngle(0, rotY);

			if (rotY > -45F && rotY < 45F) return CardinalDirections.North;
			if (rotY >= 45F && rotY < 135F) return CardinalDirections.East;
			if (rotY <= -45F && rotY > -135F) return CardinalDirections.West;

			// Whatever is left goes to South. This includes exactly 135 and exactly -135, because
			// the East and West tests exclude those ends, while 45 goes to East and -45 goes to
			// West.
			return CardinalDirections.South;
		}

		public static float GetRotationByCardinalDirection(this CardinalDirections direction)
		{
			switch (direction)
			{
				case CardinalDirections.North: return 0F;
				case CardinalDirections.South: return 180F;
				case CardinalDirections.West: return -90F;
				case CardinalDirections.East: return 90F;
				// Top, Bottom, None and any other value give 0, the same as North.
				default: return 0f;
			}
		}

		public static CardinalDirections Inverse(this CardinalDirections dir)
		{
			switch (dir)
			{
				case CardinalDirections.Bottom:
					return CardinalDirections.Top;
				case CardinalDirections.Top:
					return CardinalDirections.Bottom;
				case CardinalDirections.North:
					return CardinalDirections.South;
				case CardinalDirections.South:
					return CardinalDirections.North;
				case CardinalDirections.West:
					return CardinalDirections.East;
				case CardinalDirections.East:
					return CardinalDirections.West;
				default:
					return CardinalDirections.None;
			}
		}

		public static bool IsHorizontal(this CardinalDirections dir)
		{
			// A direction counts as horizontal only when its underlying integer is 0 to 3, so the
			// result depends on the enum's numeric layout.
			return (int) dir >= 0 && (int) dir <= 3;
		}

		/// <summary>
		/// Matches adding 90 degrees in GetRotationByCardinalDirection terms: North 0 to East 90,
		/// East to South 180, South to West -90, West to North. Any other value gives None.
		/// </summary>
		public static CardinalDirections Perpendicular(this CardinalDirections dir)
		{
			switch (dir)
			{
				case CardinalDirections.North:
					return CardinalDirections.East;
				case CardinalDirections.South:
					return CardinalDirections.West;
				case CardinalDirections.West:
					return CardinalDirections.North;
				case CardinalDirections.East:
					return CardinalDirections.South;
				default:
					return CardinalDirections.None;
			}
		}
	}
}
