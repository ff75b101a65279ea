/*
 * Hay bale block whose end texture follows an axis stored in metadata. GetMetadata turns the
 * placement direction into 0, 1 or 2, and GetFace puts the top texture on the matching pair of
 * faces and the side texture everywhere else. RegisterTexture must run first so both rects are
 * filled.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
	public class HayBaleBlock : Block
	{
		private Rect _sideTexture;
		private Rect _topTexture;

		public HayBaleBlock(byte id)
			: base(id, BlockMaterial.Grass)
		{
		}

		public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0x0)
		{
			switch (face)
			{
				case CubeFace.Top:
				case CubeFace.Bottom:

					// Metadata 0 puts the end texture on top and bottom, 1 on left and right, and
					// 2 on front and back; any other value leaves every face on the side texture.
					if (metadata == 0)
						return _topTexture;
					break;

				case CubeFace.Right:
				case CubeFace.Left:

					if (metadata == 1)
						return _topTexture;
					break;

				case CubeFace.Front:
				case CubeFace.Back:

					if (metadata == 2)
						return _topTexture;
					break;
			}

			return _sideTexture;
		}

		public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
		{
			// The direction's numeric value is halved and then subtracted from 2, so values 0 and
			// 1 give 2, values 2 and 3 give 1, and values 4 and 5 give 0.
			return new BlockMetadata { DataLo = (byte)(2 - ((((byte)direction) >> 1)))};
		}

		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder = blockBuilderFactory.CreateHayBaleBlockBuilder();
			Vertices = BlockBuilder.Bounds2Vertices(DefaultSize);
		}

		public override bool IsPlacedRelativePlayer()
		{
			return false;
		}

		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			_topTexture = atlasResources.GetBlockTextureRect("hay_bale_top");
			_sideTexture = atlasResources.GetBlockTextureRect("hay_bale_side");
		}
	}
}
