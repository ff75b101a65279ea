/*
 * An air-material block that is not a cube, returns no collision boxes and gives a default,
 * zero-sized selection box.
 */
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public class CommandBlock:Block
	{
		public CommandBlock(byte id):base(id,BlockMaterial.Air)
		{
			IsCube=false;
		}
		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position,byte metadata)
		{
			return new Bounds[0];
		}
		public override Bounds GetSelectedBoundingBox(Vector3i position,byte metadata)
		{
			return default(Bounds);
		}
	}
}
