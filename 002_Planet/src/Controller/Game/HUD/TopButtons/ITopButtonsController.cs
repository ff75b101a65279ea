/*
 * View controller contract for the top button bar. It raises ButtonClick with a
 * TopButtonsButtonType, DropDownItemClicked with a ChatButtonType, DropDownStateChanged with a
 * bool and Ready with no arguments. Unlike IWidgetController, it exposes several dead areas as a
 * list of Rect. It also exposes its background transforms and the chat background sprite.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.TopButtons
{
    public interface ITopButtonsController : IViewController
    {
        event Action<TopButtonsButtonType> ButtonClick;
        event Action<ChatButtonType> DropDownItemClicked;
        event Action<bool> DropDownStateChanged;
        event Action Ready;

        UISprite ChatButtonsBackground { get; }
        List<Rect> DeadAreas { get; }
        Transform HelpButtonsBackground { get; }
        Transform MenuButtonsBackground { get; }
        Transform StoreButtonsBackground { get; }

        void HideDropDown();
        void SetChatFilteredFlag(bool isChatFiltered);
        void SetFriendshipNotification(bool state);
        void SetGameType(GameType value);
        /// <summary>
        /// Offset, scale, game type, HUD color, parental control and chat flags are each set
        /// through separate calls.
        /// </summary>
        void SetOffset(int offset);
        void SetParentalControl(bool enable);
        void SetScale(float scale);
        void SetToggleChatButtonIconZRotation(float z);
        void UpdateChatDropDown(ChatButtonType chatButtonType);
        void UpdateHudColors(Color color);
    }
}
