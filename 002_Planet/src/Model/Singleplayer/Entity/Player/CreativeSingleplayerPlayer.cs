/*
 * Creative-mode variant of the singleplayer player. Its constructor only forwards its dependencies
 * to the shared player base, and its one override turns damage off.
 */
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Service.ChunkContent;
using Planet.Service.Tools;
using Planet.Service.Network;
using protocol;
using Planet.Service.Singleplayer.Components;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public class CreativeSingleplayerPlayer : SingleplayerPlayer, ICreativeSingleplayerPlayer
    {
        public CreativeSingleplayerPlayer(IPlayer player, IMap map, IToolsService toolsService, IProcessEventService processEventService, IChunkContentProvider chunkContentProvider, ILivingEntityCompositor compositor) 
            : base(player, map, toolsService, processEventService, chunkContentProvider, compositor)
        {
        }

        /// <summary>
        /// Left empty on purpose, so no damage type or source changes health, burning state or
        /// revenge target, and no damage event is sent.
        /// </summary>
        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            //Nothing - duh
        }
    }
}
