/*
 * Base for X-shaped blocks: not a cube, transparent, passing all light, without collision, always
 * facing North and reporting eight vertices. Placement into water or lava is refused unless that
 * cell's metadata is 0.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
namespace Planet.Model.Map.Block.Data
{
	public abstract class CrossBlock:Block
	{
		public override Vector3 DroppableItemScale
		{
			get
			{
				return new Vector3(0.4f,0.4f,0.4f);
			}
		}
		private readonly Vector2 _particleFaceOffset=new Vector2(0.0125f,0.025f);
		protected CrossBlock(byte id,BlockMaterial material):base(id,material)
		{
			IsCube=false;
			IsTransparent=true;
			LightOpacity=0;
		}
		public override bool CanBePlaced(CardinalDirections side,Vector3i hitPosition)
		{
			// The checked cell is the hit block moved one step toward the clicked side, which is
			// where the new block would go.
			Vector3i vector3i=hitPosition+(Vector3i)side;
			BlockMaterial blockMaterial=Map.GetBlockMaterial(vector3i.X,vector3i.Y,vector3i.Z);
			BlockData blockData=Map.GetBlockData(vector3i);
			return ((blockMaterial!=BlockMaterial.Water&&blockMaterial!=BlockMaterial.Lava)||blockData.Metadata==0)&&base.CanBePlaced(side,hitPosition);
		}
		public override Bounds[] GetCollisionBoundingBoxes(Vector3i position,byte metadata)
		{
			return new Bounds[0];
		}
		public override Vector2 GetCrashParticleFace(byte metaData=(byte)0)
		{
			// The particle origin is the Left preview rectangle's position plus a fixed 0.0125,
			// 0.025 offset.
			return this.GetPreviewFace(CubeFace.Left,metaData).position+this._particleFaceOffset;
		}
		public override CardinalDirections GetDirection(int direction)
		{
			return CardinalDirections.North;
		}
		public override byte GetVisibleFaces(BlockData blockData,Vector3i worldPos,out int vertexCount,byte initResult=(byte)0)
		{
			byte result=base.GetVisibleFaces(blockData,worldPos,out vertexCount,initResult);
			vertexCount=8;
			return result;
		}
		public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
		{
			BlockBuilder=blockBuilderFactory.CreateCrossBuilder();
		}
	}
}
