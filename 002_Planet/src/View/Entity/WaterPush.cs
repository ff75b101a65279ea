/*
 * Computes a sideways push for a body standing in flowing water. It scans a vertical range of
 * blocks around a position and keeps the first non-zero push. The last flow direction seen is
 * stored between calls, so a block that flows downward does not replace it.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block.Data;
using Planet.Service.Singleplayer.Components;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	public class WaterPush : IWaterPush, IComponent
	{
		private Vector3 _waterFlowing;

		public WaterPush()
		{
			Name = GetType().Name;
		}

		#region Implementation of IReleasable

		public IList<IReleasable> Release() { return null; }

		#endregion

		#region Implementation of IComponent

		public string Name { get; private set; }

		#endregion

		/// <summary>
		/// min is inclusive and max exclusive. An empty range, or no flowing block in the range,
		/// returns zero.
		/// </summary>
		public Vector2 TryToPushByWater(int min, int max, IMap map, Vector3i position, float rotation)
		{
			Vector2 waterPush = Vector2.zero;

			for (var i = min; i < max; i++) //погружение в воду
			{
				waterPush = TryToPushByWater(map, position + new Vector3i(0, i, 0), rotation);

				if (waterPush != Vector2.zero)
					break;
			}

			return waterPush;
		}

		private Vector2 TryToPushByWater(IMap map, Vector3i position, float rotation)
		{
			Vector2 waterPush = Vector2.zero;

			var blockData = map.GetBlockData(position);
			var block2 = map.GetBlock(blockData.Id) as FlowingBlock;

			if (block2 != null) //Если погружение вблизи потока, то игрока немного подталкивает в сторону движения воды
			{
				var waterFlow = block2.GetFlowingDirection(position, blockData.Metadata);

				// The stored direction changes only for flows that do not point downward.
				if (waterFlow.y >= 0 && _waterFlowing != waterFlow)
					_waterFlowing = block2.GetFlowingDirection(position, blockData.Metadata);

				if (_waterFlowing != Vector3.zero)
				{
					Vector3 input = Vector3.forward*0.5f;
					// The angle between the flow's yaw and the caller's facing, in radians.
					float dist = (Quaternion.LookRotation(_waterFlowing).eulerAngles.y - rotation)*Mathf.Deg2Rad;
					float sin = Mathf.Sin(dist);
					float cos = Mathf.Cos(dist);
					// Rotates the vector (0, 0.5) by that angle. Flow along the facing gives (0,
					// 0.5); flow 90° clockwise of it gives (-0.5, 0).
					waterPush.x = input.x*cos - input.z*sin;
					waterPush.y = input.z*cos + input.x*sin;
				}
			}

			return waterPush;
		}
	}
}
