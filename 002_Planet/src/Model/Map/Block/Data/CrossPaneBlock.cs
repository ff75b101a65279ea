/*
 * Base for thin pane blocks that join solid neighbours and copies of themselves on four horizontal
 * sides. Each geometric method fills a CrossPaneNeighbor from CheckNeighborBlock, and its count
 * and pattern choose the shape. Collision uses one or two 0.125-thick boxes from
 * GetCollisionOffset and GetCollisionSize, selection uses one box from GetSize, and
 * GetVisibleFaces adds the blocks above and below to build a face mask.
 */
using System;
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public abstract class CrossPaneBlock:Block
	{
		protected const float ThicknessBlock=0.125f;
		protected CrossPaneBlock(byte id,BlockMaterial material):base(id,material)
		{
			IsCube=false;
		}
		public byte CheckNeighborBlock(Vector3i position)
		{
			Block block=Map.GetBlock(position.X,position.Y,position.Z);
			// Returns 1 for a solid block or another block of the same id, else 0, so sides can be
			// added, as in North+South==2.
			return (byte)((block!=null&&(block.IsSolid||block.Id==Id))?1:0);
		}
		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position,byte metadata)
		{
			CrossPaneNeighbor crossPaneNeighbor=new CrossPaneNeighbor(this.CheckNeighborBlock(position+Vector3i.Forward),this.CheckNeighborBlock(position+Vector3i.Back),this.CheckNeighborBlock(position+Vector3i.Left),this.CheckNeighborBlock(position+Vector3i.Right));
			int num=2;
			// Uses one box for a single neighbour or a straight pair, and two boxes (a cross, an L
			// or a T) for none, corners, three or four neighbours.
			if(crossPaneNeighbor.Count==1||(crossPaneNeighbor.Count==2&&((crossPaneNeighbor.IsWest&&crossPaneNeighbor.IsEast)||(crossPaneNeighbor.IsNorth&&crossPaneNeighbor.IsSouth))))
			{
				num=1;
			}
			Bounds[] array=new Bounds[num];
			for(int i=0;i<num;i++)
			{
				Vector3 collisionOffset=this.GetCollisionOffset(i,crossPaneNeighbor);
				Vector3 vector=this.GetCollisionSize(i,crossPaneNeighbor)+collisionOffset;
				Bounds bounds=default(Bounds);
				bounds.SetMinMax(collisionOffset+(Vector3)position,vector+(Vector3)position);
				array[i]=bounds;
			}
			return array;
		}
		public override Bounds GetSelectedBoundingBox(Vector3i position,byte metadata)
		{
			CrossPaneNeighbor crossPaneNeighbor=new CrossPaneNeighbor(this.CheckNeighborBlock(position+Vector3i.Forward),this.CheckNeighborBlock(position+Vector3i.Back),this.CheckNeighborBlock(position+Vector3i.Left),this.CheckNeighborBlock(position+Vector3i.Right));
			// No neighbours selects the whole cell. Otherwise the box starts at 0 on an axis with
			// a West or South neighbour and at 0.4375 elsewhere.
			Vector3 vector=(crossPaneNeighbor.Count==0)?Vector3.zero:new Vector3((crossPaneNeighbor.West==1)?0f:0.4375f,0f,(crossPaneNeighbor.South==1)?0f:0.4375f);
			Vector3 b=vector+this.GetSize(crossPaneNeighbor);
			Bounds bounds=default(Bounds);
			bounds.SetMinMax(vector+(Vector3)position,b+(Vector3)position);
			return bounds;
		}
		public virtual Rect GetTexture(CubeFace face,CrossPaneNeighbor neighbor)
		{
			return default(Rect);
		}
		public override byte GetVisibleFaces(BlockData blockData,Vector3i worldPos,out int vertexCount,byte initResult=(byte)0)
		{
			byte b=0;
			b|=1;
			b|=2;
			b|=4;
			b|=8;
			b|=16;
			b|=32;
			vertexCount=24;
			Vector3i vector3i=worldPos+Vector3i.Down;
			BlockData blockData2=Map.GetBlockData(vector3i.X,vector3i.Y,vector3i.Z);
			CrossPaneNeighbor crossPaneNeighbor=new CrossPaneNeighbor(this.CheckNeighborBlock(worldPos+Vector3i.Forward),this.CheckNeighborBlock(worldPos+Vector3i.Back),this.CheckNeighborBlock(worldPos+Vector3i.Left),this.CheckNeighborBlock(worldPos+Vector3i.Right));
			// An opaque or transparent block below clears bits 16 and 32; one above clears bits 4
			// and 8.
			if(blockData2.IsOpaque||blockData2.IsTransparent)
			{
				b&=239;
				b&=223;
			}
			vector3i=worldPos+Vector3i.Up;
			blockData2=Map.GetBlockData(vector3i.X,vector3i.Y,vector3i.Z);
			if(blockData2.IsOpaque||blockData2.IsTransparent)
			{
				b&=251;
				b&=247;
			}
			// A straight or single West-East run clears bits 2, 8 and 32; a North-South run clears
			// bits 1, 4 and 16.
			if((crossPaneNeighbor.Count==1&&(crossPaneNeighbor.IsWest||crossPaneNeighbor.IsEast))||(crossPaneNeighbor.Count==2&&crossPaneNeighbor.IsWest&&crossPaneNeighbor.IsEast))
			{
				b&=253;
				b&=247;
				b&=223;
			}
			else if((crossPaneNeighbor.Count==1&&(crossPaneNeighbor.IsNorth||crossPaneNeighbor.IsSouth))||(crossPaneNeighbor.Count==2&&crossPaneNeighbor.IsNorth&&crossPaneNeighbor.IsSouth))
			{
				b&=254;
				b&=251;
				b&=239;
			}
			// Counts the final mask, so a bit cleared by two checks costs 4 vertices only once,
			// and Vertices must already be set by InitBuilder. With six entries and a lone West
			// neighbour, 3 bits clear: 24-12=12, then 16 after the single-neighbour bonus.
			for(int i=0;i<this.Vertices.Length;i++)
			{
				if((b&1<<i)==0)
				{
					vertexCount-=4;
				}
			}
			if(crossPaneNeighbor.Count==1)
			{
				vertexCount+=4;
			}
			return b;
		}
		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder=blockBuilderFactory.CreateCrossPaneBuilder();
			Vertices=BlockBuilder.Vertices;
		}
		/// <summary>
		/// Returns each box's minimum corner within the cell. With one neighbour the box runs from
		/// the centre to that side; North, for example, gives offset (0.4375,0,0.4375), so z spans
		/// 0.4375 to 1.
		/// </summary>
		private Vector3 GetCollisionOffset(int part,CrossPaneNeighbor neighbor)
		{
			switch(neighbor.Count)
			{
			case 1:
				if(neighbor.IsNorth)
				{
					return new Vector3(0.4375f,0f,0.4375f);
				}
				if(neighbor.IsSouth)
				{
					return new Vector3(0.4375f,0f,0f);
				}
				if(neighbor.IsWest)
				{
					return new Vector3(0f,0f,0.4375f);
				}
				if(neighbor.IsEast)
				{
					return new Vector3(0.4375f,0f,0.4375f);
				}
				break;
			case 2:
				if(neighbor.North+neighbor.South==2)
				{
					return new Vector3(0.4375f,0f,0f);
				}
				if(neighbor.West+neighbor.East==2)
				{
					return new Vector3(0f,0f,0.4375f);
				}
				// Corners give two half-boxes: for North and West, part 0 spans x from 0 to 0.5625
				// and part 1 spans z from 0.4375 to 1.
				switch(part)
				{
				case 0:
					if(neighbor.North+neighbor.West==2||neighbor.West+neighbor.South==2)
					{
						return new Vector3(0f,0f,0.4375f);
					}
					if(neighbor.South+neighbor.East==2||neighbor.East+neighbor.North==2)
					{
						return new Vector3(0.4375f,0f,0.4375f);
					}
					break;
				case 1:
					if(neighbor.North+neighbor.West==2||neighbor.North+neighbor.East==2)
					{
						return new Vector3(0.4375f,0f,0.4375f);
					}
					if(neighbor.West+neighbor.South==2||neighbor.South+neighbor.East==2)
					{
						return new Vector3(0.4375f,0f,0f);
					}
					break;
				}
				break;
			case 3:
				switch(part)
				{
				// With three neighbours, part 0 is the full x slab when North or South is missing,
				// otherwise a half toward the East or West neighbour; part 1 mirrors this on z.
				case 0:
					if(!neighbor.IsNorth||!neighbor.IsSouth)
					{
						return new Vector3(0f,0f,0.4375f);
					}
					return new Vector3(0.4375f*(float)neighbor.East,0f,0.4375f);
				case 1:
					if(!neighbor.IsWest||!neighbor.IsEast)
					{
						return new Vector3(0.4375f,0f,0f);
					}
					return new Vector3(0.4375f,0f,0.4375f*(float)neighbor.North);
				}
				break;
			case 0:
			// No neighbours or all four give a cross: part 0 is a 1 by 0.125 slab along x at z
			// 0.4375, and part 1 is the same slab along z.
			case 4:
				switch(part)
				{
				case 0:
					return new Vector3(0f,0f,0.4375f);
				case 1:
					return new Vector3(0.4375f,0f,0f);
				}
				break;
			}
			return Vector3.zero;
		}
		private Vector3 GetCollisionSize(int part,CrossPaneNeighbor neighbor)
		{
			// Sizes pair with GetCollisionOffset by count and part; every matched case has
			// thickness 0.125 and height 1.
			switch(neighbor.Count)
			{
			case 1:
				if(neighbor.IsNorth||neighbor.IsSouth)
				{
					return new Vector3(0.125f,1f,0.5625f);
				}
				if(neighbor.IsWest||neighbor.IsEast)
				{
					return new Vector3(0.5625f,1f,0.125f);
				}
				break;
			case 2:
				if(neighbor.North+neighbor.South==2)
				{
					return new Vector3(0.125f,1f,1f);
				}
				if(neighbor.West+neighbor.East==2)
				{
					return new Vector3(1f,1f,0.125f);
				}
				switch(part)
				{
				case 0:
					return new Vector3(0.5625f,1f,0.125f);
				case 1:
					return new Vector3(0.125f,1f,0.5625f);
				}
				break;
			case 3:
				switch(part)
				{
				case 0:
					if(!neighbor.IsNorth||!neighbor.IsSouth)
					{
						return new Vector3(1f,1f,0.125f);
					}
					if(!neighbor.IsWest||!neighbor.IsEast)
					{
						return new Vector3(0.5625f,1f,0.125f);
					}
					break;
				case 1:
					if(!neighbor.IsNorth||!neighbor.IsSouth)
					{
						return new Vector3(0.125f,1f,0.5625f);
					}
					if(!neighbor.IsWest||!neighbor.IsEast)
					{
						return new Vector3(0.125f,1f,1f);
					}
					break;
				}
				break;
			case 0:
			case 4:
				switch(part)
				{
				case 0:
					return new Vector3(1f,1f,0.125f);
				case 1:
					return new Vector3(0.125f,1f,1f);
				}
				break;
			}
			return Vector3.one;
		}
		private Vector3 GetSize(CrossPaneNeighbor neighbors)
		{
			// Each side adds 0.5 when connected and 0.0625 when not, so a lone West neighbour
			// gives x 0.5625 and z 0.125.
			if(neighbors.Count==0)
			{
				return Vector3.one;
			}
			return new Vector3(((neighbors.West==1)?0.5f:0.0625f)+((neighbors.East==1)?0.5f:0.0625f),1f,((neighbors.North==1)?0.5f:0.0625f)+((neighbors.South==1)?0.5f:0.0625f));
		}
	}
}
