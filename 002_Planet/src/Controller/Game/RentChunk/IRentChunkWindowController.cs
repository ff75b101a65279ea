using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.Map;
using Overlay = UnityEngine.GameObject;

namespace Planet.Controller.Game.RentChunk
{
	/// <summary>
	/// Rent window over a 3x3 grid of chunks centred on the chunk given to ShowRentChunkWindow or
	/// RefreshWindow. ToggleAllowedState takes bool?, so null is a third value besides true and
	/// false. Selected chunks can be read back with GetSelectedChunks and restored with
	/// RestoreSelectedChunks.
	/// </summary>
	public interface IRentChunkWindowController : IViewController, Zenjector.Interface.IReleasable
	{
		/// <summary>
		/// Checks if at least one chunk can be selected
		/// </summary>
		/// <returns><c>true</c> if some chunk is selected, otherwise <c>false</c>.</returns>
		bool CanSomeChunkBeSelected();
		/// <summary>
		/// Clears the selection.
		/// </summary>
		void ClearSelection();
		/// <summary>
		/// Gets the selected chunks.
		/// </summary>
		/// <returns>The selected chunks.</returns>
		List<IChunk> GetSelectedChunks();
		/// <summary>
		/// Gets the selected chunks counters.
		/// </summary>
		/// <returns>The selected chunks counters.</returns>
		ChunkRentCounters GetSelectedChunksCounters();
		/// <summary>
		/// Refreshes the counters.
		/// </summary>
		void RefreshCounters();
		/// <summary>
		/// Refreshes the window.
		/// </summary>
		/// <returns>The window.</returns>
		/// <param name="centralChunk">In the 3x3 window in middle</param>
		void RefreshWindow(Planet.Tools.Map.Vector2i centralChunk);
		/// <summary>
		/// Restores the selected chunks.
		/// </summary>
		void RestoreSelectedChunks(List<IChunk> selectedChunks);
		/// <summary>
		/// Sends command of apply.
		/// </summary>
		/// <returns>The apply.</returns>
		void SendApply();
		/// <summary>
		/// Sets the available for rent chunks.
		/// </summary>
		/// <returns>The available for rent chunks.</returns>
		/// <param name="availableChunksPositionList">Available chunks position list.</param>
		void SetAvailableForRentChunks(List<Planet.Tools.Map.Vector2i> availableChunksPositionList);
		/// <summary>
		/// Shows the rent chunk window.
		/// </summary>
		/// <returns>The rent chunk window.</returns>
		void ShowRentChunkWindow(Planet.Tools.Map.Vector2i centralChunk);
		/// <summary>
		/// Toggles the allowed state.
		/// </summary>
		/// <returns>The allowed state.</returns>
		/// <param name="allowedValue">If set to <c>true</c> allowed value.</param>
		void ToggleAllowedState(bool? allowedValue);
		/// <summary>
		/// Same bool as ICreativeHUDController.HighlightChunkClicked.
		/// </summary>
		void HighlightChunkButtonClick(bool state);
		/// <summary>
		/// Sets the window's ChunkRentState.
		/// </summary>
		void SetChunkRentState(ChunkRentState value);
	}
}
