using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.Inventory;
using Planet.Model.View.Friendship;
using Planet.Tools.Map;
using Planet.View.Game.HUD.MediaShare;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD
{
	/// <summary>
	/// In-game HUD: chat, hotbar, inventory, stores and HUD windows, with events for what the user
	/// does there. Ready is tied to Show, whose initialize flag defaults to false.
	/// ProcessEscapePressed has two overloads, one with a bool and one without, so pick the one
	/// matching the caller's need.
	/// </summary>
	public interface IHUDController : IReleasable
	{
		/// <summary>
		/// Occurs when chat message sended.
		/// </summary>
		event Action<Color, string> ChatMessageSent;
		/// <summary>
		/// Occurs when connection required view hidden.
		/// </summary>
		event Action ConnectionRequiredViewClosed;
		/// <summary>
		/// Occurs when connection required view shown
		/// </summary>
		event Action ConnectionRequiredViewShown;
		/// <summary>
		/// Occurs when type of opened store changed
		/// </summary>
		event Action<StoreType> StoreTypeShown;
		/// <summary>
		/// Occurs when input window closed.
		/// </summary>
		event Action<string> InputWindowClosed;
		/// <summary>
		/// Occurs when user want invite other to map.
		/// </summary>
		event Action<UserInfo> InviteUserSelected;
		/// <summary>
		/// Occurs when main views state changed (after camera state changes)
		/// </summary>
		event Action<bool> MainViewsStateChanged;
		/// <summary>
		/// Occurs when action on MediaShareView performed
		/// </summary>
		event Action<MediaShareAction> MediaShareActionPerformed;
		/// <summary>
		/// Occurs when options window closed.
		/// </summary>
		event Action<OptionsItemType> OptionsWindowClosed;
		/// <summary>
		/// Occurs when Quit item menu pressed.
		/// </summary>
		event Action QuitMenuItemPressed;
		/// <summary>
		/// Occurs when hud is ready.
		/// <see cref="Show"/>
		/// </summary>
		event Action Ready;
		/// <summary>
		/// Occurs when players request
		/// </summary>
		event Action RequestPlayersList;
		/// <summary>
		/// Occurs when state changed.
		/// </summary>
		event Action<bool> StateChanged;
		/// <summary>
		/// Occurs when user want teleport to other, or back to own position (if second param is true
		/// </summary>
		event Action<UserInfo, long> TeleportToPlayer;
		/// <summary>
		/// Occurs when toolbox window closed.
		/// </summary>
		event Action ToolboxWindowClosed;
		/// <summary>
		/// Occurs when tool button clicked.
		/// </summary>
		event Action<Planet.View.Shared.ToolButton.IToolButton, bool> ToolButtonClicked; 
		/// <summary>
		/// Occurs when state user input state changed
		/// </summary>
		event Action<bool> UserInputStateChanged;

		/// <summary>
		/// Hud blocked for some events on map.
		/// </summary>
		bool Blocked { get; }
		/// <summary>
		/// Read-only. The HUD decides whether the player may be activated, and callers only query
		/// it.
		/// </summary>
		bool CanActivatePlayer { get; }
		/// <summary>
		/// Gets or sets the current chunk position.
		/// </summary>
		Vector2i CurrentChunkPosition { get; set; }
		/// <summary>
		/// Gets the size of the hotbar.
		/// </summary>
		int HotbarSize { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is shown.
		/// </summary>
		bool IsShown { get; }

		/// <summary>
		/// Adds the chat message.
		/// </summary>
		void AddChatMessage(ChatMessageType messageType,
		                    pPlayer author,
		                    string name,
		                    string message,
		                    MessageSpriteType messageSpriteType = MessageSpriteType.None,
		                    string lang = null);
		/// <summary>
		/// Defaults to the Warning type with no sprite, so informational messages must pass their
		/// type explicitly.
		/// </summary>
		void AddSystemMessage(string message, SystemMessagesType messagesType = SystemMessagesType.Warning, MessageSpriteType messageSpriteType = MessageSpriteType.None);
		/// <summary>
		/// Clears the chat messages.
		/// </summary>
		void ClearChatMessages();
		/// <summary>
		/// Destroys the Hud
		/// </summary>
		void Close();
		/// <summary>
		/// Deselects the inventory.
		/// </summary>
		void DeselectAllHotbarButtons();
		/// <summary>
		/// Enables the video recording.
		/// </summary>
		void EnableRecordingVideo();
		/// <summary>
		/// Initialize the specified inventory.
		/// </summary>
		void Initialize(IInventoryPlayer inventory);
		/// <summary>
		/// Processes the escape pressed.
		/// </summary>
		void ProcessEscapePressed(bool value);

		/// <summary>
		/// Processes the escape pressed.
		/// </summary>
		void ProcessEscapePressed();
		/// <summary>
		/// Resets the video recording.
		/// </summary>
		void ResetVideoRecording();
		/// <summary>
		/// Scrolls the chat.
		/// </summary>
		/// <param name="value">Positive - scroll down, negative - scroll up</param>
		void ScrollChat(float value);

		/// <summary>
		/// Selects selected item on hotbar
		/// </summary>
		void SelectHotbarItem(KeyCode keyCode);
		/// <summary>
		/// Sets the state of the bad connection sprite.
		/// </summary>
		void SetBadConnectionSpriteState(bool enabled);
		/// <summary>
		/// Sets the far players players in players list.
		/// </summary>
		void SetFarPlayersInPlayersList(List<pPlayer> farPlayerInfos);
		/// <summary>
		/// Sets the game type.
		/// </summary>
		void SetGameType(GameType value);
		/// <summary>
		/// Sets that map is owned by user.
		/// </summary>
		void SetIsOwnedRoom(bool isOwnedRoom);
		/// <summary>
		/// Sets the sneak mode.
		/// </summary>
		void SetSneakMode(bool isSneak);

		/// <summary>
		/// Shows the hud.
		/// </summary>
		void Show(bool initialize = false);
		void ShowChatWindow();
		/// <summary>
		/// ShowControlsHelp only opens. ToggleControlsHelp opens when closed and closes when open.
		/// </summary>
		void ShowControlsHelp();
		/// <summary>
		/// playerId defaults to long.MinValue, the same default as IFriendshipController.Show and
		/// IViewControllerManager.ShowFriendshipWindow, so the value can be passed through
		/// unchanged.
		/// </summary>
		void ShowFriendshipController(long playerId = long.MinValue);
		/// <summary>
		/// Shows the inventory.
		/// </summary>
		void ShowInventory();
		/// <summary>
		/// Server messages go here, apart from AddChatMessage and AddSystemMessage.
		/// </summary>
		void ShowServerMessage(string message);
		void ShowSignWindow();
		/// <summary>
		/// Shows the store.
		/// </summary>
		void ShowStore(int shopId = 0, string storeName = null, Enums.Store.ClientProductType? productType = null);
		void ToggleControlsHelp();
		/// <summary>
		/// Like the other Toggle methods, each call flips the window between open and closed.
		/// </summary>
		void ToggleFriendsListWindow();

		void TogglePlayersListWindow();

		/// <summary>
		/// Takes no arguments. ShowStore instead defaults to shopId 0, storeName null and
		/// productType null.
		/// </summary>
		void ToggleStore();

		/// <summary>
		/// Updates the inventory and hotbar selected item
		/// </summary>
		void UpdateAndSelectHotBarSlot(int slot, bool isSelect = true);
		/// <summary>
		/// Updates the state of the window.
		/// </summary>
		void UpdateChatMessageWindowState(bool resetSize = true);
		/// <summary>
		/// Updates the hot bar.
		/// </summary>
		void UpdateHotBar();
		/// <summary>
		/// Updates HUD color according to Map Status
		/// </summary>
		void UpdateHUDColor(ChunkRentStatus currentChunkRentStatus, bool isOwnedMap, bool isMapEditForbidden);
		/// <summary>
		/// Updates the inventory related items (items in prism and current bucket volume).
		/// </summary>
		void UpdateInventory();

		/// <summary>
		/// Updates and saves position information.
		/// </summary>
		void UpdatePositionInfo(float yaw, Vector2i centralMapChunkPosition, Vector2i chunkPosition, Vector3i localPosition, ChunkRentStatus rentStatus, bool changedBlock);
	}
}
