/*
 * Tutorial step that completes once the player's main inventory holds at least a given number of
 * one item. It listens to InventoryUpdated, ignores the event's slot and stack arguments and
 * recounts the whole main inventory on every update, so items already held before activation also
 * count.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Network.Protobuf.Event;
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Tutorial
{
    public class PickupTutorialGoal : TutorialGoal
    {
        private readonly int _blockId;
        private readonly int _count;
        private readonly IPlayerController _playerController;
        private readonly IProcessEventService _processEventService;

        public override string Description => LangResources.Tutorial.Mine;
        public override TutorialGoalType Type => TutorialGoalType.Mine;

        public PickupTutorialGoal(IProcessEventService processEventService,
                                  IPlayerController playerController,
                                  int blockId,
                                  int count)
        {
            _processEventService = processEventService;
            _playerController = playerController;
            _blockId = blockId;
            _count = count;
        }

        private void ProcessEventServiceOnInventoryUpdated(List<int> slots,
                                                           List<pItemStack> pItemStacks,
                                                           bool haveBrokenItem)
        {
            // The total is recomputed from the current inventory each time, so it can also fall
            // when items leave.
            var inventory = _playerController.InventoryController.Inventory.MainInventory;

            int counter = 0;
            for(int i = 0; i < inventory.Length; i++)
            {
                // Stacks of the tracked id add their sizes across all slots; e.g. slots holding 3
                // and 2 give 5, which completes a goal of 5.
                if(inventory[i].Item.Id == _blockId)
                {
                    counter += inventory[i].StackSize;
                }
            }

            if(counter >= _count)
                CompleteGoal();
        }

        public override void Activate()
        {
            _processEventService.InventoryUpdated += ProcessEventServiceOnInventoryUpdated;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _processEventService.InventoryUpdated -= ProcessEventServiceOnInventoryUpdated;
        }
    }
}
