namespace Planet.Enums.View
{
    /// <summary>
    /// Invite keeps its value 4 so that the later ids do not shift.
    /// </summary>
    public enum MainMenuActionType
    {
        Help = 0,
        Options = 1,
        LogOut = 2,
        FBLogin = 3,

        /// <summary>
        /// Нажатие на кнопку InviteFriends
        /// Данная кнопка была удалена по просьбе сейла
        /// </summary>
        Invite = 4,
        Store = 5,
        ControlsHelp = 6,
        ChangeServer = 7,
        Friendship = 8,
        Tips = 9,
        MoreCoins = 10,
        Bonus = 11
    }
}
