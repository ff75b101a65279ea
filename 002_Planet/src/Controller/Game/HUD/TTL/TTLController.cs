using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View.Factory;
using Planet.View.Game.HUD.TTL;
using Planet.View.Shared.DropDown.DropDownItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.TTL
{
    /// <summary>
    /// Rent time of the current chunk with the rent drop-down. The drop-down always offers renting
    /// and the chunk list; while manual highlighting is enabled (the player has rented chunks) it
    /// also offers to show or hide the player's chunks, whichever is not in force, and to hide them
    /// automatically.
    /// </summary>
    public class TTLController : WidgetController, ITTLController
    {
        private readonly ITTLView _view;
        private readonly IPoolableFactory<IRentChunkButtonTypeDropDownItem> _dropDownItemFactory;

        private bool _manualHighlighting;
        /// <summary>
        /// Starting as HighlightHide makes the first list offer to show the player's chunks.
        /// </summary>
        private RentedChunksHighlightStatus _highlightStatus = RentedChunksHighlightStatus.HighlightHide;

        public TTLController(ITTLView view, IPoolableFactory<IRentChunkButtonTypeDropDownItem> dropDownItemFactory)
            : base(view)
        {
            _view = view;
            _dropDownItemFactory = dropDownItemFactory;
            // The first list has manual highlighting off, so it holds only rent and chunk list.
            UpdateDropDown(false);
        }

        public event Action<RentChunkButtonType> DropDownItemClicked
        {
            add { _view.DropDownItemClicked += value; }
            remove { _view.DropDownItemClicked -= value; }
        }

        public event Action<bool> DropDownStateChange
        {
            add { _view.DropDownStateChange += value; }
            remove { _view.DropDownStateChange -= value; }
        }

        public void EnableManualHighlighting(bool enable)
        {
            // Rebuilds only on a real change, since each rebuild returns and re-takes all pooled
            // items.
            if (_manualHighlighting == enable)
                return;

            _manualHighlighting = enable;
            UpdateDropDown(false);
        }

        public void HideDropDown()
        {
            _view.HideDropDown();
        }

        public override IList<IReleasable> Release()
        {
            var result = base.Release();
            // The factory goes with the controller because it owns the pooled items.
            result.Add(_dropDownItemFactory);
            return result;
        }

        public void SetIsMapRentableState(bool rentEnabled)
        {
            _view.SetIsMapRentableState(rentEnabled);
        }

        public void UpdateHudColors(Color color)
        {
            _view.UpdateHudColors(color);
        }

        /// <summary>
        /// The list is rebuilt with the drop-down closed, as the item just clicked changes.
        /// </summary>
        public void UpdateMyChunksDropDown(RentedChunksHighlightStatus rentedChunksHighlightStatus)
        {
            _highlightStatus = rentedChunksHighlightStatus;
            UpdateDropDown(true);
        }

        public void UpdateTTLInfo(string ttl, ChunkRentStatus rentStatus = ChunkRentStatus.AvailableForRent)
        {
            _view.UpdateTTLInfo(ttl, rentStatus);
        }

        private void UpdateDropDown(bool hideDropDown)
        {
            // Items of the previous list go back to the pool before new ones are taken, so none of
            // them may be kept after this call.
            _dropDownItemFactory.PutAll();

            var items = new List<IDropDownItem<RentChunkButtonType>>
            {
                CreateItem(RentChunkButtonType.RentChunk, LangResources.ChunkRent.RentChunk),
                CreateItem(RentChunkButtonType.ChunkList, LangResources.ChunkRent.ChunkList)
            };

            if (_manualHighlighting)
            {
                // Only HighlightShow offers hiding; any other status offers showing.
                items.Add(_highlightStatus == RentedChunksHighlightStatus.HighlightShow
                    ? CreateItem(RentChunkButtonType.HideHighlightingMyChunks, LangResources.ChunkRent.HideMyChunks)
                    : CreateItem(RentChunkButtonType.HighlightMyChunks, LangResources.ChunkRent.ShowMyChunks));
                items.Add(CreateItem(RentChunkButtonType.AutohideMyChunks, LangResources.ChunkRent.AutohideMyChunks));
            }

            _view.SetDropDownListItems(items, hideDropDown);
        }

        private IDropDownItem<RentChunkButtonType> CreateItem(RentChunkButtonType type, string name)
        {
            var item = _dropDownItemFactory.Create();
            item.Initialize(_view.DropDownTransform, type, name);
            return item;
        }
    }
}
