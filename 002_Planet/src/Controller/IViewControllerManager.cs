using Planet.Enums;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.View;
using Planet.Model.View.Friendship;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller
{
	/// <summary>
	/// Shows screens and windows outside a single view. Per their docs, ClearAndRelease returns to
	/// the title screen while Reset clears and releases all views. ShowFriendshipWindow defaults
	/// userId to long.MinValue, and ShopInAppStore defaults quitFromStore to true.
	/// </summary>
	public interface IViewControllerManager
	{
		/// <summary>
		/// Multiplayer start carries the configuration mode and the room.
		/// </summary>
		event System.Action<Planet.Model.View.GameConfiguration.GameConfigurationMode, pRoom> StartMultiplayerGameSelected;
		/// <summary>
		/// Singleplayer start carries only the GameType.
		/// </summary>
		event System.Action<GameType> StartSingleplayerGameSelected;
		/// <summary>
		/// Occurs when speed pressing 'Teleport to Friend' in FBFriendsList
		/// </summary>
		event System.Action<UserInfo> TeleportToFriendSelected;

		/// <summary>
		/// Gets the main menu controller.
		/// </summary>
		IMainMenuController MainMenuController { get; }

		/// <summary>
		/// Clears all created views and returns to title screen.
		/// </summary>
		void ClearAndRelease();
		/// <summary>
		/// Closes MainMenu to change server address.
		/// </summary>
		void CloseMainMenuToChangeServer();
		/// <summary>
		/// Process connection lost. 
		/// </summary>
		void ProcessConnectionLost();
		/// <summary>
		/// Clears and releases all views.
		/// </summary>
		void Reset();
		/// <summary>
		/// Shows the in-app store.
		/// </summary>
		void ShopInAppStore(bool quitFromStore = true);
		/// <summary>
		/// Shows global product store and buys specified product
		/// </summary>
		/// <param name="productType">Product client type.</param>
		void ShowAndPurchaseProductType(Enums.Store.ClientProductType productType);
		/// <summary>
		/// Shows the controls help.
		/// </summary>
		void ShowControlsHelp();
		/// <summary>
		/// Shows the  daily bonus.
		/// </summary>
		void ShowDailyBonusWindow();
		/// <summary>
		/// Shows the friendship.
		/// </summary>
		void ShowFriendshipWindow(long userId = long.MinValue);
		/// <summary>
		/// Shows the global product store.
		/// </summary>
		void ShowGlobalProductStore();
		/// <summary>
		/// Shows the online help.
		/// </summary>
		void ShowOnlineHelp();
		/// <summary>
		/// Shows the options.
		/// </summary>
		void ShowOptionsWindow(bool inGame);
		/// <summary>
		/// inGame defaults to false here, while ShowOptionsWindow requires it.
		/// </summary>
		void ShowOptionsWindowAndHighlightItem(OptionsItemType itemType, bool inGame = false);
		/// <summary>
		/// saveViewCurrentState defaults to false.
		/// </summary>
		void ShowOwnedRoomsWindow(bool saveViewCurrentState = false);
		/// <summary>
		/// Shows the progress bar for game mode.
		/// </summary>
		void ShowProgressBarForGameMode(GameType gameType, Planet.Model.View.GameConfiguration.GameConfigurationMode mode);
		/// <summary>
		/// Shows the singleplayer window.
		/// </summary>
		void ShowSingleplayerWindow(GameType gameType);
		/// <summary>
		/// Shows the game tips.
		/// </summary>
		void ShowTips();
		/// <summary>
		/// Shows top notification with specified message.
		/// </summary>
		void ShowTopNotification(string message);
	}
}
