/*
 * Defines a gourd-material block that shows its top texture on the top face and its side texture
 * on every other face, including the bottom. RegisterTexture fills both rectangles.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class MelonBlock : Block
	{	
		private Rect _melonSide;
		private Rect _melonTop;

		public MelonBlock(byte id) : base(id, BlockMaterial.Gourd)
		{
			
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
		{
			// Ignores metadata and direction.
			return face == CubeFace.Top ?
				_melonTop :
				_melonSide;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_melonSide = atlasResources.GetBlockTextureRect("melon_side");
			_melonTop = atlasResources.GetBlockTextureRect("melon_top");
		}
	}
}
