/*
 * Widget contract that shows a TTL string with a ChunkRentStatus, which defaults to
 * AvailableForRent when left out. It raises DropDownItemClicked with a RentChunkButtonType and
 * DropDownStateChange with a bool. It also takes HUD colors, the rentable state and highlighting
 * settings.
 */
using System;
using Planet.Enums.View;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.TTL
{
    public interface ITTLController : IWidgetController
    {
        event Action<RentChunkButtonType> DropDownItemClicked;
        event Action<bool> DropDownStateChange;

        void EnableManualHighlighting(bool enable);
        void HideDropDown();
        void SetIsMapRentableState(bool rentEnabled);
        void UpdateHudColors(Color color);
        void UpdateMyChunksDropDown(RentedChunksHighlightStatus rentedChunksHighlightStatus);
        void UpdateTTLInfo(string ttl, ChunkRentStatus rentStatus = ChunkRentStatus.AvailableForRent);
    }
}
