/*
 * Handles a craft request for the single player. It looks up the recipe by id, checks that the
 * recipe can be made and that its result fits, then removes the components, sends inventory
 * updates and adds the result. If a check fails, it sends a crafting-failed message built by the
 * protobuf event factory and changes nothing. On success the client receives one update covering
 * the whole main inventory, then one update for each slot the result landed in, then a
 * crafting-succeeded event.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Model.Craft;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class CraftItemProcess : BaseActionProcess
    {
        private readonly ICraftRecipesService        _craftRecipesService;
        private readonly IProtoEventFactory          _protoEventFactory;
        private readonly ISingleplayerPlayer         _singleplayerPlayer;

        public CraftItemProcess(IProcessEventService      processEventService,
                                ICraftRecipesService      craftRecipesService,
                                ISingleplayerPlayerHolder singleplayerPlayerHolder,
                                IProtoEventFactory        protoEventFactory) : base(processEventService)
        {
            _craftRecipesService = craftRecipesService;
            // The player is read from the holder once, at construction, and kept for the life of
            // this processor.
            _singleplayerPlayer  = singleplayerPlayerHolder.Player;
            _protoEventFactory   = protoEventFactory;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var     craftItemAction = action.Msg.craft_item_action;
            IRecipe recipe          = _craftRecipesService.GetRecipeById(craftItemAction.recipe_id);

            // Both checks run before any item is removed, so a failed check leaves the inventory
            // as it was.
            ActionError? error = GetCraftError(recipe);
            if (error != null)
            {
                _protoEventFactory.Create(CreateCraftingFailedEvent(error.Value)).ProcessEvent(ProcessEventService);
                return null;
            }

            // Each component is cloned before it is removed. Metadata takes part in the match only
            // as the recipe's CheckMetadata flag says.
            for (var i = 0; i < recipe.Components.Length; i++)
            {
                _singleplayerPlayer.SingleplayerInventory.RemoveItemStackFromInventory(recipe.Components[i].Clone(),
                                                                                       recipe.CheckMetadata);
            }

            var indexes = new List<int>();
            var items   = new List<pItemStack>();

            // Stacks that the removal marked NeedToRemove are replaced with ItemStack.Empty. Every
            // slot of the main inventory, changed or not, is then sent in a single update event.
            var inventory = _singleplayerPlayer.SingleplayerInventory.MainInventory;
            for (var i = 0; i < inventory.Length; i++)
            {
                if (!inventory[i].IsEmpty && inventory[i].NeedToRemove)
                {
                    inventory[i] = ItemStack.Empty;
                }

                indexes.Add(i);
                items.Add(EventServiceFactory.CreatePItemStack(inventory[i]));
            }

            ProcessEventService.ProcessInventoryUpdatedEvent(indexes, items);

            List<int> updatedIndexes = _singleplayerPlayer.SingleplayerInventory.AddItemStackToInventory(recipe.CraftingResult);
            for (var i = 0; i < updatedIndexes.Count; i++)
            {
                // The slot's current size is sent, not the size of the recipe result. If the slot
                // holds 5 after the add, 5 is sent. A null slot sends 0.
                byte stackSize = _singleplayerPlayer.SingleplayerInventory[updatedIndexes[i]] != null ? _singleplayerPlayer.SingleplayerInventory[updatedIndexes[i]].StackSize : (byte) 0;
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {updatedIndexes[i]},
                                                                 new List<pItemStack>
                                                                 {
                                                                     EventServiceFactory.CreatePItemStack((int) recipe.CraftingResult.Item.Id, recipe.CraftingResult.ItemDamage, stackSize)
                                                                 });
            }

            // The success event is sent only after all inventory updates have gone out.
            ProcessEventService.ProcessCraftingSucceededEvent();
            return null;
        }

        #endregion

        #region Implementation

        private static pMessage CreateCraftingFailedEvent(ActionError result)
        {
            return new pMessage
                   {
                       type                  = pMessage.Type.CRAFTING_FAILED_EVENT,
                       crafting_failed_event = new pCraftingFailedEvent {error_code = result}
                   };
        }

        private ActionError? GetCraftError(IRecipe recipe)
        {
            // The ingredient check comes first. When ingredients are missing and the inventory is
            // also full, only ITEM_NOT_FOUND is reported.
            if (!recipe.CanBeCrafted(_singleplayerPlayer.SingleplayerInventory.InventoryController))
            {
                return ActionError.CRAFT_ITEM_ACTION_ERROR__ITEM_NOT_FOUND;
            }

            if (!_singleplayerPlayer.SingleplayerInventory.InventoryController.CanPutToInventory(recipe.CraftingResult))
            {
                return ActionError.CRAFT_ITEM_ACTION_ERROR__INVENTORY_IS_FULL;
            }

            return null;
        }

        #endregion
    }
}
