/*
 * Dialog window contract shown either by a player id and name or by an EnemyInfo, each time with a
 * UserInfoShowSource. Closed reports a WindowButtonType, a long, a string and a
 * UserInfoShowSource. A separate setter decides whether teleport requires friendship.
 */
using System;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Network.Multiplayer;

namespace Planet.Controller.Game.Windows.UserInfoWindow
{
    public interface IUserInfoWindowController : IDialogWindowController
    {
        event Action<WindowButtonType, long, string, UserInfoShowSource> Closed;
        
        void SetRequiresFriendshipForTeleport(bool requiresFriendship);
        void Show(long playerId, string playerName, UserInfoShowSource showSource);
        void Show(EnemyInfo enemy, UserInfoShowSource showSource);
    }
}
