/*
 * Immutable pair of a tool's end point and light colour, set only through the constructor.
 */
using UnityEngine;

namespace Planet.View.Entity
{
	public struct ToolViewData
	{
		public Vector3 ToolEndPoint { get; private set; }
		public Color LightColor { get; private set; }

		public ToolViewData(Vector3 endPoint, Color lightColor) : this()
		{
			ToolEndPoint = endPoint;
			LightColor = lightColor;
		}
	}
}
