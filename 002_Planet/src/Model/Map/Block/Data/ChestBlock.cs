/*
 * A directional wooden container block that can be opened. RegisterTexture loads three atlas
 * rectangles. GetFace picks from them after rotating the requested face by the block's facing, so
 * the front texture follows the direction.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public class ChestBlock:DirectionalBlock
	{
		protected Rect TextureFront;
		protected Rect TextureSide;
		protected Rect TextureTop;
		public override bool CanBeOpen
		{
			get
			{
				return true;
			}
		}
		public ChestBlock(byte id):base(id,BlockMaterial.Wood)
		{
			BlockContainer=true;
		}
		public override bool CanBePlaced(CardinalDirections side,Vector3i hitPosition)
		{
			// Tests the block that was clicked, not the cell the chest would fill, so clicking any
			// face of an existing chest is refused.
			bool notOnChest=!(Map.GetBlock(hitPosition.X,hitPosition.Y,hitPosition.Z) is ChestBlock);
			// Clicking a block's bottom face is refused as well.
			return (base.CanBePlaced(side,hitPosition)&&side!=CardinalDirections.Bottom)&notOnChest;
		}
		public override Rect GetFace(CubeFace face,CardinalDirections dir=CardinalDirections.North,byte metadata=(byte)0)
		{
			face=TransformFace(face,dir);
			switch(face)
			{
			case CubeFace.Front:
				return TextureFront;
			case CubeFace.Top:
				return TextureTop;
			default:
				return TextureSide;
			}
		}
		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			TextureSide=atlasResources.GetBlockTextureRect("chest_side");
			TextureTop=atlasResources.GetBlockTextureRect("chest_top");
			TextureFront=atlasResources.GetBlockTextureRect("chest_front");
		}
	}
}
