/*
 * Base class for item-on-block handlers. It keeps the shared services, takes the player from the
 * holder once at construction, and leaves the item and block checks to each subclass's TryApply.
 * Release drops these references and returns an empty list.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    public abstract class ApplyToBlock : IApplyToBlock
    {
        protected IItemStackFactory ItemStackFactory;
        protected IMap Map;
        protected IProcessEventService ProcessEventService;
        protected ISingleplayerPutBlockService PutBlockService;
        protected ISingleplayerPlayer SingleplayerPlayer;

        protected ApplyToBlock(ISingleplayerPutBlockService putBlockService, ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map, IProcessEventService processEventService, IItemStackFactory itemStackFactory)
        {
            PutBlockService = putBlockService;
            // The player is read once here, so later changes to the holder's Player are not seen
            // by this handler.
            SingleplayerPlayer = singleplayerPlayerHolder.Player;
            Map = map;
            ProcessEventService = processEventService;
            ItemStackFactory = itemStackFactory;
        }

        public virtual IList<IReleasable> Release()
        {
            PutBlockService = null;
            SingleplayerPlayer = null;
            Map = null;
            ProcessEventService = null;
            ItemStackFactory = null;

            // No further objects are released along with this one.
            return new List<IReleasable>();
        }

        /// <summary>
        /// Returns whether the use was handled, and lists the chunks whose blocks changed.
        /// </summary>
        public abstract bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks);
    }
}
