/*
 * Chunk rent window contract. Init takes the central chunk, look radius, player chunk and
 * rotation, whether to restore an earlier selection, and the most chunks allowed per rent action.
 * The selection is read and written through SelectedChunks. The view reports rent, list, teleport
 * and unavailable-chunk clicks, and unavailable clicks carry the chunk's rent status.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.RentChunkView
{
    public interface IRentChunkWindowView : IInteractableView
    {
        event Action ChunkListButtonClicked;
        event Action RentButtonClicked;
        event Action<Vector2i> TeleportToChunk;
        event Action<ChunkRentStatus> UnavailableChunkClicked;

        List<IChunk> SelectedChunks { get; set; }

        void Init(Vector2i centralChunkPosition, int chunkletLookRadius, Vector2i playerChunkPosition, float playerRotation, bool restoreSelectedChunks, int maxChunksPerRentAction);
        void SetChunkRentable(IChunk chunk);
        void SetChunksListButtonActive(bool isActive);
        /// <summary>
        /// reset defaults to false, so a plain call passes only the coin amount.
        /// </summary>
        void UpdateRentPriceLegend(long coinsAmount, bool reset = false);
    }
}
