/*
 * Contract for the chunk rent window, shown around a central map chunk together with the player's
 * chunk and rotation. It reports rent requests as an int with a list of chunk positions, store
 * navigation with a long, and chunk-list navigation. It reports closing as an action type with a
 * chunk position.
 */
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.Map;
using Overlay = UnityEngine.GameObject;
using System;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Controller.Game.RentChunk
{
	public interface IRentChunkWindowController : IViewController, Zenjector.Interface.IReleasable, IInteractableViewController
	{
		event Action ChunkListButtonClicked;
		event Action<RentChunkWindowActionType, Vector2i> Closed;
		event Action<long> GotoStoreSelected;
		event Action<int, List<Vector2i>> RentChunksClicked;

		void ProcessRentChunkSucceededEvent();
		void RefreshChunkRentability(IChunk chunk);
		void Show(Vector2i centralMapChunkPosition, Vector2i playerChunkPosition, float playerRotation, bool restoreSelectedChunks);
		/// <summary>
		/// Overload that takes the chunks to preselect directly instead of a restore flag.
		/// </summary>
		void Show(Vector2i centralMapChunkPosition, Vector2i playerChunkPosition, float playerRotation, List<IChunk> selectedChunks);
		void ShowSlider(List<IChunk> selectedChunks);
		void UpdateRentPriceLegend();
	}
}
