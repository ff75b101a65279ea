/*
 * Tutorial step that completes once a given number of item entities of one type have appeared in
 * map updates. Activate subscribes to MapEntityUpdated, each matching update raises a counter, and
 * completion unsubscribes and clears the tally.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Tutorial
{
    public class DigTutorialGoal : TutorialGoal
    {
        private readonly IBlockSet _blockSet;
        /// <summary>
        /// The constructor seeds this with a single entry for the tracked item at 0.
        /// </summary>
        private readonly Dictionary<int, int> _itemsCount = new Dictionary<int, int>();

        private readonly int _count;
        private readonly int _itemId;
        private readonly IProcessEventService _processEventService;

        public override string Description => string.Format(LangResources.Tutorial.Dig, _count, _blockSet[_itemId].GetName());
        public override TutorialGoalType Type => TutorialGoalType.Dig;

        public DigTutorialGoal(IProcessEventService processEventService, IBlockSet blockSet, int itemId, int count)
        {
            _processEventService = processEventService;
            _blockSet = blockSet;
            _itemId = itemId;
            _count = count;

            _itemsCount.Add(itemId, 0);
        }

        private void ProcessEventServiceOnMapEntityUpdated(MapEntityUpdatedEvent @event)
        {
            // Updates without an entity, entities that are not items and items of other types are
            // ignored.
            if(@event.ProtoEvent.entity == null) return;
            if(@event.ProtoEvent.entity.type != pMapEntityType.ITEM_ENTITY) return;

            if(@event.ProtoEvent.entity.item_entity.item_stack.item.type != _itemId) return;

            // Each matching update counts once, whatever its stack size; with count 3, the third
            // such update completes the goal.
            _itemsCount[_itemId]++;
            if(_itemsCount[_itemId] >= _count)
                CompleteGoal();
        }

        public override void Activate()
        {
            _processEventService.MapEntityUpdated += ProcessEventServiceOnMapEntityUpdated;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _processEventService.MapEntityUpdated -= ProcessEventServiceOnMapEntityUpdated;
            _itemsCount.Clear();
        }
    }
}
