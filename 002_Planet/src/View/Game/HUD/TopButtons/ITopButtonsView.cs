/*
 * Contract for the HUD top buttons bar. It raises events for button clicks, chat drop-down item
 * clicks, drop-down open state and readiness. It exposes background and toggle transforms, dead
 * areas and the drop-down transform. It takes setters for game type, offset, parental control,
 * chat filtering, friendship notification and HUD colors.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View.Shared.DropDown.DropDownItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.TopButtons
{
   public interface ITopButtonsView : IView
   {
      event Action<TopButtonsButtonType> ButtonClick;
      event Action<ChatButtonType> DropDownItemClicked;
      event Action<Boolean> DropDownStateChange;
      event Action Ready;

      UISprite ChatButtonsBackground { get; }
      /// <summary>
      /// Returned as a List, while the touch controls view returns its dead areas as an array.
      /// </summary>
      List<Rect> DeadAreas { get; }
      ITransform DropDownTransform { get; }
      Transform HelpButtonsBackground { get; }
      Transform MenuButtonsBackground { get; }
      Transform StoreButtonsBackground { get; }
      Transform ToggleChatButtonsWidgetTransform { get; }

      void HideDropDown();
      void SetChatFilteredFlag(Boolean isChatFiltered);
      void SetDropDownListItems(List<IDropDownItem<ChatButtonType>> list);
      void SetGameType(GameType gameType);
      void SetOffset(Int32 offset);
      void SetParentalControl(Boolean enable);
      /// <summary>
      /// Takes only the z component of the chat toggle icon's rotation.
      /// </summary>
      void SetToggleChatButtonIconZRotation(Single z);
      void ShowFriendshipNotification(Boolean state);
      void UpdateHudColors(Color color);
   }
}
