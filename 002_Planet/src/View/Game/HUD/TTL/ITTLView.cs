/*
 * Contract for the HUD widget showing chunk rent time. It displays a TTL string, a rent status, an
 * expired chunks count and HUD colors. It also hosts a drop-down of rent chunk actions whose
 * clicks and open state come back as events.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.View.Shared.DropDown.DropDownItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.TTL
{
   public interface ITTLView : IWidgetView
   {
      event Action<RentChunkButtonType> DropDownItemClicked;
      event Action<Boolean> DropDownStateChange;

      ITransform DropDownTransform { get; }
      void HideDropDown();
      /// <summary>
      /// When omitted, hideDropDown is false.
      /// </summary>
      void SetDropDownListItems(List<IDropDownItem<RentChunkButtonType>> list, Boolean hideDropDown = false);
      void SetIsMapRentableState(Boolean rentEnabled);
      void UpdateExpiredChunksIndicator(Int32 expiredChunksCount);
      void UpdateHudColors(Color color);
      /// <summary>
      /// Rent status defaults to AvailableForRent when not passed.
      /// </summary>
      void UpdateTTLInfo(String ttl, ChunkRentStatus rentStatus = ChunkRentStatus.AvailableForRent);
   }
}
