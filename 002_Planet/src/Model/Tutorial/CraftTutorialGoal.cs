/*
 * A tutorial goal that completes once the player has at least Count of the item ItemId. Activate
 * subscribes to inventory-update events and also checks the current inventory. If the player
 * already has enough, completion is queued on the main thread. CompleteGoal unsubscribes so later
 * updates stop reaching the goal.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Service.Network;
using protocol;

namespace Planet.Model.Tutorial
{
	public class CraftTutorialGoal : TutorialGoal
	{
		private readonly IPlayerController _playerController;
		private readonly IProcessEventService _processEventService;
		private readonly IThreadController _threadController;
		private readonly string _description;
		public int Count { get; private set; }

		public override string Description
		{
			get
			{
				return _description;
			}
		}

		public int ItemId { get; private set; }

		public override TutorialGoalType Type
		{
			get
			{
				return TutorialGoalType.Craft;
			}
		}

		public CraftTutorialGoal(IProcessEventService processEventService, string description, IPlayerController playerController, IThreadController threadController, int itemId, int count = 1)
		{
			_processEventService = processEventService;
			_playerController = playerController;
			_threadController = threadController;
			_description = description;
			ItemId = itemId;
			Count = count;
		}

		/// <summary>
		/// Only one updated stack's own size is compared with Count; amounts split across several
		/// stacks are not added together here.
		/// </summary>
		private void ProcessEventServiceOnInventoryUpdated(List<int> slots, List<pItemStack> pItemStacks, bool haveBrokenItem)
		{
			for (var i = 0; i < slots.Count; i++)
			{
				var type = pItemStacks[i].item.type;
				if (type == ItemId && pItemStacks[i].size >= Count)
				{
					CompleteGoal(false);
				}
			}
		}

		public override void Activate()
		{
			_processEventService.InventoryUpdated += ProcessEventServiceOnInventoryUpdated;
			//если к моменту активации цели, игроку передан нужный предмет
			if (_playerController.InventoryController.GetMainInventoryItemCount((short) ItemId, 0, true) >= Count)
			{
				// Completion is queued as a main-thread task with autoComplete true rather than
				// run during activation.
				_threadController.AddTask(() => { CompleteGoal(true); }, Priority.MainThread, TaskType.Default, false);
			}
		}

		/// <summary>
		/// Sums StackSize over every main-inventory cell whose item id matches and returns true
		/// while the total is below Count; for example, Count 3 with matching stacks of 1 and 1
		/// gives 2, so crafting is still needed.
		/// </summary>
		public bool NeededCraft(IInventoryPlayer inventory)
		{
			var count = 0;
			for (var i = 0; i < inventory.MainInventory.Length; i++)
			{
				var cell = inventory.MainInventory[i];
				if (cell.Item.Id == ItemId)
					count += cell.StackSize;
			}
			return count < Count;
		}

		protected override void CompleteGoal(bool autoComplete = false)
		{
			base.CompleteGoal(autoComplete);

			{
				// Unsubscribing after the base completion stops further inventory updates from
				// calling CompleteGoal again.
				_processEventService.InventoryUpdated -= ProcessEventServiceOnInventoryUpdated;
			}
		}
	}
}
