/*
 * A wall block in two variants, plain and mossy, picked by metadata bit 0. CheckNeighborBlock
 * decides which sides connect. GetSize and GetSelectedBoundingBox stretch a central 0.5-wide post
 * toward those sides, and CheckBuildColumn chooses between a full-height post and a lowered wall.
 * The collision box is the selection box raised to 1.5. RegisterTexture and UpdateLocalization
 * fill the per-variant arrays that the face and name lookups read, so both must run first.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public class CobbleStoneWallBlock:Block
	{
		public override int SubBlocksCount
		{
			get
			{
				return BlockTypes.Length;
			}
		}
		private static readonly Vector3 Size=new Vector3(0.5f,1f,0.5f);
		private static readonly string[] BlockTextures=new string[]
		{
			"cobble",
			"moss_stone"
		};
		private static readonly string[] BlockTypes=new string[]
		{
			LangResources.Blocks.CobbleStoneWall,
			LangResources.Blocks.MossyCobbleStoneWall
		};
		private readonly string[] _blockNames=new string[BlockTypes.Length];
		private readonly Rect[] _textureColumnSide=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureColumnTop=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureItem=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureWallNarrowSide=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureWallSide=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureWallTop=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureWallWideSide=new Rect[BlockTypes.Length];
		private readonly Rect[] _textureWallWideTop=new Rect[BlockTypes.Length];
		public CobbleStoneWallBlock(byte id,BlockMaterial material):base(id,material)
		{
			IsCube=false;
			IsTransparent=true;
			LightOpacity=0;
		}
		/// <summary>
		/// Sets one mask bit (1, 2, 4, 8, 16) per connecting neighbour at Vector3i.Directions[0..4]
		/// and reports no column only for masks of exactly 3 or 12. For example, neighbours at
		/// indices 0 and 1 give 1|2=3, so false, while any neighbour at index 4 adds 16 and forces
		/// true.
		/// </summary>
		public bool CheckBuildColumn(Vector3i position)
		{
			byte b=0;
			int num=0;
			for(int i=1;i<=16;i=i<<1)
			{
				Vector3i position2=position+Vector3i.Directions[num];
				if(CheckNeighborBlock(position2))
				{
					b=(byte)((int)b|i);
				}
				num++;
			}
			return b!=3&&b!=12;
		}
		public bool CheckNeighborBlock(Vector3i position)
		{
			Block block=Map.GetBlock(position.X,position.Y,position.Z);
			// Connects to solid opaque blocks, other walls and fence gates; stairs never connect,
			// even when solid.
			return block!=null&&((block.IsSolid&&!block.IsTransparent)||block.ItemCategory==ItemCategory.CobbleStoneWall||block.ItemCategory==ItemCategory.FenceGates)&&block.ItemCategory!=ItemCategory.Stairs;
		}
		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position,byte metadata)
		{
			Bounds selectedBoundingBox=GetSelectedBoundingBox(position,metadata);
			selectedBoundingBox.max=new Vector3(selectedBoundingBox.max.x,(float)position.Y+1.5f,selectedBoundingBox.max.z);
			return new Bounds[]
			{
				selectedBoundingBox
			};
		}
		public override Vector2 GetCrashParticleFace(byte metaData=(byte)0)
		{
			// Bit 0 picks the variant, and the random offset is clamped into 0..Max before being
			// added to the wide-side texture position.
			int num=(int)(metaData&1);
			float x=MathU.Clamp((float)(Rnd.NextDouble()/10.0)-ParticleFaceAdjustFactor,0f,MaxParticleFaceOffsetX);
			float y=MathU.Clamp((float)(Rnd.NextDouble()/10.0)-ParticleFaceAdjustFactor,0f,MaxParticleFaceOffsetY);
			return new Vector2(this._textureWallWideSide[num].x+x,this._textureWallWideSide[num].y+y);
		}
		public override Rect GetFace(CubeFace face,CardinalDirections dir=CardinalDirections.North,byte metadata=(byte)0)
		{
			int num=(int)(metadata&1);
			// dir defaults to North, so callers must pass None explicitly to get wall-segment
			// textures; any other direction yields the column textures.
			if(dir!=CardinalDirections.None)
			{
				switch(face)
				{
				case CubeFace.Top:
				case CubeFace.Bottom:
					return this._textureColumnTop[num];
				default:
					return this._textureColumnSide[num];
				}
			}
			switch(face)
			{
			case CubeFace.Front:
			case CubeFace.Back:
				// Metadata bit 1 set selects the narrow side and plain top; bit 1 clear selects
				// the wide versions.
				if((metadata&2)!=2)
				{
					return this._textureWallWideSide[num];
				}
				return this._textureWallNarrowSide[num];
			case CubeFace.Right:
			case CubeFace.Left:
				return this._textureWallSide[num];
			case CubeFace.Top:
			case CubeFace.Bottom:
				if((metadata&2)!=2)
				{
					return this._textureWallWideTop[num];
				}
				return this._textureWallTop[num];
			default:
				return this._textureWallSide[num];
			}
		}
		public override string GetName(byte metadata=(byte)0)
		{
			// Clamps the whole metadata byte to 0..1, so metadata 5, for example, reads index 1.
			return this._blockNames[MathU.Clamp((int)metadata,0,this._textureItem.Length-1)];
		}
		public override Rect GetPreviewFace(CubeFace face,byte metaData=(byte)0)
		{
			return this._textureItem[MathU.Clamp((int)metaData,0,this._textureItem.Length-1)];
		}
		public override Bounds GetSelectedBoundingBox(Vector3i position,byte metadata)
		{
			// Starts as the centred 0.5-wide post. A Left or Back connection moves that axis'
			// minimum to 0, while Right and Forward connections only grow the size.
			Vector3 vector=new Vector3(0.25f,0f,0.25f);
			Vector3 size=this.GetSize(position);
			if(this.CheckNeighborBlock(position+Vector3i.Left))
			{
				vector=new Vector3(0f,0f,vector.z);
			}
			if(this.CheckNeighborBlock(position+Vector3i.Back))
			{
				vector=new Vector3(vector.x,0f,0f);
			}
			// Without a column the box is lowered by 0.1875, giving height 0.8125. With only a
			// Right neighbour, x runs from 0.25 to 1.0 and z from 0.25 to 0.75.
			Vector3 b=this.CheckBuildColumn(position)?Vector3.zero:new Vector3(0f,-0.1875f,0f);
			Vector3 b2=vector+size+b;
			Bounds bounds=default(Bounds);
			bounds.SetMinMax(vector+(Vector3)position,b2+(Vector3)position);
			return bounds;
		}
		public override byte GetVisibleFaces(BlockData blockData,Vector3i worldPos,out int vertexCount,byte initResult=(byte)0)
		{
			// Bits 1, 2, 4 and 8 are forced on before the base check. Bit 16 marks the same wall
			// category above and bit 32 marks it below.
			byte b=(byte)((int)initResult|15);
			b=base.GetVisibleFaces(blockData,worldPos,out vertexCount,b);
			// The base vertex count is replaced by a fixed 80, then 4 are added for bit 16 and 20
			// for bit 32, so a wall between two walls reports 104.
			vertexCount=80;
			Block block=Map.GetBlock(worldPos.X,worldPos.Y+1,worldPos.Z);
			Block block2=Map.GetBlock(worldPos.X,worldPos.Y-1,worldPos.Z);
			if(block!=null&&block.ItemCategory==ItemCategory)
			{
				b|=16;
			}
			if(block2!=null&&block2.ItemCategory==ItemCategory)
			{
				b|=32;
			}
			if((b&16)==16)
			{
				vertexCount+=4;
			}
			if((b&32)==32)
			{
				vertexCount+=20;
			}
			return b;
		}
		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder=blockBuilderFactory.CreateCobbleStoneWallBuilder();
			Vertices=BlockBuilder.Vertices;
		}
		public override void RegisterTexture(IAtlasResources atlasResources)
		{
			for(int i=0;i<BlockTypes.Length;i++)
			{
				// Scales each variant's base texture per part; the 0.8125 height factor equals the
				// lowered wall height. The item icon uses the base name plus _wall, such as
				// cobble_wall.
				this._textureColumnTop[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),0.5f,0.5f);
				this._textureColumnSide[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),0.5f,1f);
				this._textureWallTop[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),0.25f,0.375f);
				this._textureWallWideTop[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),1f,0.375f);
				this._textureWallNarrowSide[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),0.25f,0.8125f);
				this._textureWallSide[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),0.375f,0.8125f);
				this._textureWallWideSide[i]=EnhancedMath.Scale(atlasResources.GetBlockTextureRect(BlockTextures[i]),1f,0.8125f);
				this._textureItem[i]=atlasResources.GetBlockTextureRect(string.Format("{0}{1}",BlockTextures[i],"_wall"));
			}
		}
		public override void UpdateLocalization()
		{
			for(int i=0;i<BlockTypes.Length;i++)
			{
				this._blockNames[i]=LangResources.Get(BlockTypes[i],"Blocks");
			}
		}
		private Vector3 GetSize(Vector3i position)
		{
			// Adds 0.25 on x for each Right or Left connection and 0.25 on z for each Back or
			// Forward connection to the 0.5 by 1 by 0.5 base, so all four connections give 1 by 1
			// by 1.
			Vector3 vector=Vector3.zero;
			for(int i=0;i<360;i+=90)
			{
				Vector3i vector3i=Vector3i.Zero;
				switch(i)
				{
				case 0:
					vector3i=Vector3i.Right;
					break;
				case 90:
					vector3i=Vector3i.Back;
					break;
				case 180:
					vector3i=Vector3i.Left;
					break;
				case 270:
					vector3i=Vector3i.Forward;
					break;
				}
				Vector3i position2=position+vector3i;
				if(this.CheckNeighborBlock(position2))
				{
					switch(i)
					{
					case 0:
					case 180:
						vector+=new Vector3(0.25f,0f,0f);
						break;
					case 90:
					case 270:
						vector+=new Vector3(0f,0f,0.25f);
						break;
					}
				}
			}
			return Size+vector;
		}
	}
}
