/*
 * A growing crop whose metadata is its growth stage, valid from 0 to 7. GetStateIndex maps a stage
 * to one index shared by Textures and Height, so the face and the selection box grow together.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public class CropsBlock:FlowerBlock
	{
		private readonly float[] _height=new float[]
		{
			0.15f,
			0.2f,
			0.4f,
			0.5f,
			0.7f,
			0.88f,
			0.9f,
			0.98f
		};
		private readonly Rect[] _textures=new Rect[8];
		protected virtual float[] Height
		{
			get
			{
				return this._height;
			}
		}
		protected virtual Rect[] Textures
		{
			get
			{
				return this._textures;
			}
		}
		public CropsBlock(byte id):base(id)
		{
			IsTransparent=true;
		}
		public override bool CanBePlaced(CardinalDirections side,Vector3i hitPosition)
		{
			Block block=Map.GetBlock(hitPosition.X,hitPosition.Y,hitPosition.Z);
			// Only the top face of the block with id 60 accepts a crop.
			return base.CanBePlaced(side,hitPosition)&&side==CardinalDirections.Top&&block!=null&&block.Id==60;
		}
		public override Rect GetFace(CubeFace face,CardinalDirections dir=CardinalDirections.North,byte metadata=(byte)0)
		{
			return this.Textures[this.GetStateIndex(metadata)];
		}
		public override Bounds GetSelectedBoundingBox(Vector3i position,byte metadata)
		{
			float num=this.Height[this.GetStateIndex(metadata)];
			// A 0.9-wide box centred in the cell. Stage 3, for example, gives height 0.5 centred
			// 0.25 up, spanning the bottom half of the cell.
			return new Bounds((Vector3)position+new Vector3(0.5f,num/2f,0.5f),new Vector3(0.9f,num,0.9f));
		}
		public override byte GetVisibleFaces(BlockData blockData,Vector3i worldPos,out int vertexCount,byte initResult=(byte)0)
		{
			byte result=base.GetVisibleFaces(blockData,worldPos,out vertexCount,initResult);
			vertexCount=16;
			return result;
		}
		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder=blockBuilderFactory.CreateGridBuilder();
		}
		public override bool IsValidMetadata(short metadata)
		{
			return metadata<=7;
		}
		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			for(int i=0;i<this._textures.Length;i++)
			{
				this._textures[i]=atlasResources.GetBlockTextureRect("crops_"+i);
			}
		}
		protected virtual int GetStateIndex(byte metaData)
		{
			// With eight textures the stage is clamped to 0..7; otherwise four are assumed: 0-1
			// give 0, 2-3 give 1, 4-6 give 2 (6 is lowered to 5, and 5>>1 is 2), and 7 and up give
			// 3.
			if(Textures.Length==8)
			{
				return MathU.Clamp((int)metaData,0,7);
			}
			if(metaData>=7)
			{
				return 3;
			}
			if(metaData==6)
			{
				metaData=5;
			}
			return metaData>>1;
		}
	}
}
