using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Tools.Map;

namespace Planet.Controller.Game.HUD
{
	/// <summary>
	/// Adds chunk renting, teleport, map and fly features on top of IHUDController.
	/// ShowRentChunkWindow defaults to restoreSelectedChunks false and selectedChunks null.
	/// UpdateTTLInfo defaults rentStatus to AvailableForRent, so a caller showing a rented or owned
	/// chunk must pass the status explicitly. RentChunksClicked carries an int, the chosen chunk
	/// positions and a flag. RemoveChunkRent carries only positions.
	/// </summary>
	public interface ICreativeHUDController : IHUDController, Zenjector.Interface.IReleasable
	{
		/// <summary>
		/// Occurs when user highlight chunks when renting
		/// </summary>
		event System.Action<bool> HighlightChunkClicked;
		/// <summary>
		/// Occurs when user tap button to remove chunks rent
		/// </summary>
		event System.Action<List<Vector2i>> RemoveChunkRent;
		/// <summary>
		/// Occurs when rent chunk window closed.
		/// </summary>
		event System.Action RentChunkClosed;
		/// <summary>
		/// Occurs when user displayed chunk rent window
		/// </summary>
		event System.Action RentChunkDisplayed;
		/// <summary>
		/// Occurs when chunk rent window choice apply
		/// </summary>
		event System.Action<int, List<Vector2i>, bool> RentChunksClicked;
		/// <summary>
		/// Occurs when rented chunk title changed
		/// </summary>
		event System.Action<Planet.Tools.Map.Vector2i, string> RentedChunkTitleChanged;
		/// <summary>
		/// Occurs when user chose teleportation form spawn to  choosen chunk
		/// </summary>
		event System.Action<Vector2i> TeleportToChunk;
		/// <summary>
		/// Occurs when user chose teleportation form choosen chunk to spawn.
		/// </summary>
		event System.Action TeleportToSpawn;

		/// <summary>
		/// Is show chunk rent station HUD.
		/// </summary>
		bool ChunkRentEnabled { get; set; }

		/// <summary>
		/// Deselects the hotbar button.
		/// </summary>
		void DeselectHotbarButton(Planet.View.Shared.ToolButton.IToolButton button);
		/// <summary>
		/// Enables manual highlighting during changing highlight mode to manual
		/// </summary>
		void EnableManualHighlighting(bool enable);
		/// <summary>
		/// Processes the rent chunk succeeded event.
		/// </summary>
		void ProcessRentChunkSucceededEvent();
		/// <summary>
		/// Updates info about the renting status of current chunk
		/// </summary>
		void RefreshChunkRentability(IChunk chunk);
		/// <summary>
		/// Refreshes the rent chunk window.
		/// </summary>
		void RefreshRentChunkWindow(Vector2i centralChunk);
		/// <summary>
		/// Displays the rent chunk window.
		/// </summary>
		void ShowRentChunkWindow(bool restoreSelectedChunks = false, List<IChunk> selectedChunks = null);
		/// <summary>
		/// Updates the my chunks drop down
		/// </summary>
		void UpdateMyChunksDropDown(RentedChunksHighlightStatus rentedChunksHighlightStatus);
		/// <summary>
		/// Updates the ttl info
		/// </summary>
		void UpdateTTLInfo(string ttl, ChunkRentStatus rentStatus = ChunkRentStatus.AvailableForRent);
		/// <summary>
		/// Toggles the player fly state indicator
		/// </summary>
		void ToggleFlyIndicator();
		/// <summary>
		/// Toggles the map window.
		/// </summary>
		void ToggleMapWindow();
		/// <summary>
		/// Toggles the rent chunk window.
		/// </summary>
		void ToggleRentChunkWindow();
	}
}
