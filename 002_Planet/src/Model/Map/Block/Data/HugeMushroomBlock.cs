/*
 * Huge mushroom block that picks a texture for each face from metadata. Values 1 to 9 put the cap
 * texture on the top and on the outer sides of a three-by-three grid, 10 and 15 use the stem, and
 * 14 is cap on every face. Block id 99 gets the brown cap and name, and every other id gets the
 * red ones.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
	public class HugeMushroomBlock : Block
	{
		private string _nameBrownHugeMushroom;
		private string _nameRedHugeMushroom;

		private UnityEngine.Rect _textureHugeMushroomCap;
		private UnityEngine.Rect _textureHugeMushroomPores;
		private UnityEngine.Rect _textureStemHugeMushroom;

		public override int SubBlocksCount
		{
			get { return 12; }
		}

		public HugeMushroomBlock(byte id)
			: base(id, BlockMaterial.Wood)
		{
		}

		public override UnityEngine.Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x00)
		{
			// Values 1 to 3 add cap on Back, 7 to 9 on Front, 1, 4 and 7 on Left, and 3, 6 and 9
			// on Right, always together with Top. For example, 3 gives cap on Top, Right and Back
			// and pores elsewhere.
			switch (metadata)
			{
				// Metadata 0 shows pores on all six faces.
				case 0x0:
					return _textureHugeMushroomPores;
				case 0x1:
					if (face == CubeFace.Top || face == CubeFace.Left || face == CubeFace.Back)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x02:
					if (face == CubeFace.Top || face == CubeFace.Back)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x03:
					if (face == CubeFace.Top || face == CubeFace.Right || face == CubeFace.Back)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x04:
					if (face == CubeFace.Top || face == CubeFace.Left)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x05:
					if (face == CubeFace.Top)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x06:
					if (face == CubeFace.Top || face == CubeFace.Right)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x07:
					if (face == CubeFace.Top || face == CubeFace.Left || face == CubeFace.Front)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x08:
					if (face == CubeFace.Top || face == CubeFace.Front)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				case 0x09:
					if (face == CubeFace.Top || face == CubeFace.Right || face == CubeFace.Front)
						return _textureHugeMushroomCap;
					else
						return _textureHugeMushroomPores;
				// Stem on the four sides, with pores on top and bottom.
				case 0x0A:
					if (face == CubeFace.Top || face == CubeFace.Bottom)
						return _textureHugeMushroomPores;
					return _textureStemHugeMushroom;
				case 0x0E:
					return _textureHugeMushroomCap;
				case 0x0F:
					return _textureStemHugeMushroom;
			}
			// Metadata 11 to 13 and any value above 15 end here, with pores on every face.
			return _textureHugeMushroomPores;
		}

		public override string GetName(byte metadata = 0x00)
		{
			// Only id 99 yields the brown name; every other id gets the red name, whatever the
			// metadata.
			if (Id == 99)
				return _nameBrownHugeMushroom;
			else
				return _nameRedHugeMushroom;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_textureHugeMushroomCap = Id == 99 ? atlasResources.GetBlockTextureRect("mushroom_block_brown") : atlasResources.GetBlockTextureRect("mushroom_block_red");
			// Both colours share the stem and pores textures; only the cap depends on the id.
			_textureStemHugeMushroom = atlasResources.GetBlockTextureRect("mushroom_block_stem");
			_textureHugeMushroomPores = atlasResources.GetBlockTextureRect("mushroom_block_inside");
		}

		public override void UpdateLocalization()
		{
			_nameBrownHugeMushroom = LangResources.Get(LangResources.Blocks.HugeBrownMushroom, LangResources.Blocks.FileName);
			_nameRedHugeMushroom = LangResources.Get(LangResources.Blocks.HugeRedMushroom, LangResources.Blocks.FileName);
		}
	}
}
