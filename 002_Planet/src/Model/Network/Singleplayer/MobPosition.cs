/*
 * Plain value holding a mob's position and rotation as two vectors.
 */
using UnityEngine;

namespace Planet.Model.Network.Singleplayer
{
	public struct MobPosition
	{
		public Vector3 Rotation;
		public Vector3 Position;
	}
}
