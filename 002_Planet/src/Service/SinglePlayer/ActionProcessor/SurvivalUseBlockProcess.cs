/*
 * Handles a use-block action in survival single-player. It finds the targeted block from the
 * message's chunk x and z and the in-chunk position taken from block_index. When the food service
 * reports status effects for that block id, the player eats it. The same action then goes to the
 * creative base process, and that process's list of positions is returned unchanged.
 */
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Service.Network;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Tools.Map;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Food;
using Planet.Model.Singleplayer.Map;
using protocol;

namespace Planet.Service.SinglePlayer.ActionProcessor
{
	public class SurvivalUseBlockProcess : CreativeUseBlockProcess
	{
		private readonly ISingleplayerFoodService _foodService;

		private readonly ISurvivalSingleplayerPlayer _singleplayerPlayer;

		public SurvivalUseBlockProcess(IProcessEventService processEventService, ISingleplayerPlayerHolder singleplayerPlayerHolder,
		                               IMap map, ISingleplayerFoodService singleplayerFoodService, IBlockDecoratorSet blockSet)
                                                                                                            : base(processEventService, map, blockSet)
		{
			// The explicit cast throws InvalidCastException unless the holder's player is a
			// survival player; the player is captured once, here, not looked up per action.
			_singleplayerPlayer = (ISurvivalSingleplayerPlayer)singleplayerPlayerHolder.Player;
			_foodService = singleplayerFoodService;
		}

		public override List<Vector2i> Process(ProtoAction action)
		{
			pUseBlockAction msg = action.Msg.use_block_action;
			Vector3i worldPosition = Chunk.ToWorldPosition(new Vector2i(msg.chunk_position.x, msg.chunk_position.z),
			                                               TDLBlockParser.ExtractPosition(msg.block_index));
			BlockData blockData = Map.GetBlockData(worldPosition);

			// A null list means no eating happens; a non-null list, even an empty one, triggers
			// Eat. The block is read before base.Process runs, so the eaten id is the one present
			// when the action arrived.
			List<pStatusEffectType> statusEffect = _foodService.GetStatusEffect(blockData.Id, 0);
			if (statusEffect != null)
			{
				_singleplayerPlayer.Eat(blockData.Id, 0, statusEffect);
			}
			return base.Process(action);
		}
	}
}
