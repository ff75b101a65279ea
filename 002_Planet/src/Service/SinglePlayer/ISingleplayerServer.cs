/*
 * Declares a releasable coordinator that collects changed chunk positions singly or in lists,
 * saves them with or without a list of old chunks, starts and stops services, refreshes, and takes
 * screenshots.
 */
using Planet.Tools.Map;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface ISingleplayerServer : IReleasable
    {
        void AddChangedChunk(Vector2i position);
        void AddChangedChunks(List<Vector2i> positions);
        void Refresh();
        void SaveChangedChunks(List<Vector2i> oldChunks);
        void SaveChangedChunks();
        void StartServices();
        void StopServices();
        void TakeScreenShot();
    }
}
