/*
 * Defines a grass-material block with one texture on its top face and another on all remaining
 * faces, including the bottom. RegisterTexture loads both rectangles.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class MyceliumBlock : Block
	{
		private Rect _textureSide;
		private Rect _textureTop;

		public MyceliumBlock(byte id) : base(id, BlockMaterial.Grass)
		{
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
		{
			// Direction and metadata do not affect the choice.
			return face == CubeFace.Top ?
				_textureTop :
				_textureSide;
		}
		
		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_textureTop = atlasResources.GetBlockTextureRect("mycelium_top");
			_textureSide = atlasResources.GetBlockTextureRect("mycelium_side");
		}
	}
}
