/*
 * Lists the player's rented chunks and turns list and button actions into events for subscribers.
 * Item events from the child list are forwarded through private raisers. The main button raises
 * RentChunkButtonClicked only when the list is empty, and otherwise falls back to the base
 * behaviour. The extra button collects every chunk whose TimeLeft has run out and raises
 * RemoveRentClicked with it. After each refresh the labels are rebuilt from the item count and the
 * expired count.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.RentChunk;
using Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.Service.Localization;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Windows.RentedChunksListWindow
{
    public class RentedChunksListWindowView : Game.Windows.ListWindows.ListWindowView<IChunkListItem, IRentedChunksListWindowViewModel>, IRentedChunksListWindowView
    {
        #region Fields

        [Specify("List")] private IChunksListItemsList _list;

        #endregion

        #region Props
        protected override IItemsList<IChunkListItem, IRentedChunksListWindowViewModel> List
        {
            get { return _list; }
        }

        #endregion

        #region Events

        public event Action<IRentedChunk, bool> ChangeTitleClicked;
        public event Action<IRentedChunk> ItemClicked;

        public event Action<List<IRentedChunk>, bool> RemoveRentClicked;
        public event Action<IRentedChunk> RenewRentClicked;
        public event Action RentChunkButtonClicked;

        #endregion

        #region ClassLifeCycles

        public RentedChunksListWindowView([Resource("Prefabs/View/Game/Windows/RentedChunksListWindow", Name = "RentedChunksList", ScenePath = "UIRoot/Game/Windows")] TestableGameObject obj,
            IUIRootInheritor uiRoot,
            ILocalizationService localizationService) : base(obj, uiRoot, localizationService)
        {
            _list.ChangeTitleClicked += ListOnChangeTitleClicked;
            _list.RemoveRentClicked += ListOnRemoveRentClicked;
            _list.RenewRentClicked += ListOnRenewRentClicked;
        }

        #endregion

        #region Methods.Public

        /// <summary>
        /// Clears every subscriber before the base release, then adds the child list so it is
        /// released along with the window.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            ChangeTitleClicked = null;
            ItemClicked = null;

            RemoveRentClicked = null;
            RenewRentClicked = null;
            RentChunkButtonClicked = null;

            IList<IReleasable> releaseList = base.Release();

            releaseList.Add(_list);

            return releaseList;
        }

        #endregion

        #region Methods.Private

        private void ListOnChangeTitleClicked(IRentedChunk rentedChunk, bool canBeUsed)
        {
            OnChangeTitleClicked(rentedChunk, canBeUsed);
        }

        private void ListOnRemoveRentClicked(List<IRentedChunk> rentedChunks, bool canBeUsed)
        {
            OnRemoveRentClicked(rentedChunks, canBeUsed);
        }

        private void ListOnRenewRentClicked(IRentedChunk rentedChunk)
        {
            OnRenewRentClicked(rentedChunk);
        }

        /// <summary>
        /// Collects chunks whose TimeLeft has zero or negative ticks and passes them on with
        /// canBeUsed set to true. An empty list is still raised if nothing has expired.
        /// </summary>
        protected override void AdditionalActionButtonOnClicked()
        {
            List<IRentedChunk> expiredChunks = new List<IRentedChunk>();

            for (int i = 0; i < List.Model.Items.Count; i++)
            {
                // Each model item is a pair whose Second holds the chunk.
                IRentedChunk chunk = (IRentedChunk) List.Model.Items[i].Second;

                if (chunk.TimeLeft.Ticks <= 0)
                {
                    expiredChunks.Add(chunk);
                }
            }

            OnRemoveRentClicked(expiredChunks, true);
        }

        /// <summary>
        /// Does nothing when no one listens. Otherwise it passes on the chunk taken from the
        /// clicked item.
        /// </summary>
        protected override void ListOnClicked(IChunkListItem item)
        {
            if (ItemClicked == null)
            {
                return;
            }

            ItemClicked(item.GetValue<IRentedChunk>());
        }

        protected override void OnActionButtonClicked()
        {
            // With no rented chunks the button means "rent a chunk" rather than the base action.
            if (List.Model.Items.Count > 0)
            {
                base.OnActionButtonClicked();
            }
            else
            {
                OnRentChunkButtonClicked();
            }
        }

        /// <summary>
        /// Labels depend on the counts. For example, 5 chunks with 2 expired give "RentAll (5)" and
        /// "CleanupExpired (2)" with the cleanup button enabled. With no expired chunks the button
        /// is disabled and the info label is shown instead.
        /// </summary>
        protected override void UpdateLabelsAfterRefresh()
        {
            InfoLabel.text = List.Model.Items.Count > 0 ? string.Format("{0} ({1})", LangResources.ChunkRent.RentedChunksCount, List.Model.Items.Count) : LangResources.ChunkRent.RentChunkButtonClick;

            ActionButton.Text = List.Model.Items.Count > 0 ? string.Format("{0} ({1})", LangResources.ChunkRent.RentAll, List.Model.Items.Count) : LangResources.ChunkRent.RentChunk;

            int expiredCount = 0;

            for (int i = 0; i < List.Model.Items.Count; i++)
            {
                if (((IRentedChunk) List.Model.Items[i].Second).TimeLeft.Ticks <= 0)
                {
                    expiredCount++;
                }
            }

            TitleLabel.text = List.Model.Items.Count > 0 ? LangResources.ChunkRent.TeleportToRentedChunkInfo : LangResources.ChunkRent.NotHaveRentedChunks;

            AdditionalActionButton.Text = expiredCount > 0 ? string.Format("{0} ({1})", LangResources.ChunkRent.CleanupExpired, expiredCount) : LangResources.ChunkRent.CleanupExpired;
            AdditionalActionButton.Enabled = expiredCount != 0;

            // The info label and the cleanup button are never shown together.
            InfoLabel.enabled = !AdditionalActionButton.Enabled;
        }

        /// <summary>
        /// Sets the base texts without counts. UpdateLabelsAfterRefresh overwrites them with
        /// count-bearing versions.
        /// </summary>
        protected override void UpdateLocalization()
        {
            TitleLabel.text = LangResources.ChunkRent.TeleportToRentedChunkInfo;

            ActionButton.Text = LangResources.ChunkRent.RentAll;

            AdditionalActionButton.Text = LangResources.ChunkRent.CleanupExpired;
        }

        private void OnChangeTitleClicked(IRentedChunk chunk, bool canBeUsed)
        {
            Action<IRentedChunk, bool> handler = ChangeTitleClicked;
            if (handler != null)
            {
                handler(chunk, canBeUsed);
            }
        }

        /// <summary>
        /// Shared by the child list's remove request and the cleanup-expired button.
        /// </summary>
        private void OnRemoveRentClicked(List<IRentedChunk> expiredChunksList, bool canBeUsed)
        {
            Action<List<IRentedChunk>, bool> handler = RemoveRentClicked;
            if (handler != null)
            {
                handler(expiredChunksList, canBeUsed);
            }
        }

        private void OnRenewRentClicked(IRentedChunk obj)
        {
            Action<IRentedChunk> handler = RenewRentClicked;
            if (handler != null)
            {
                handler(obj);
            }
        }

        private void OnRentChunkButtonClicked()
        {
            Action handler = RentChunkButtonClicked;
            if (handler != null)
            {
                handler();
            }
        }

        #endregion
    }
}
