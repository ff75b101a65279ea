/*
 * Add takes changed chunk coordinates, and Load returns a HashSet of coordinates for a map type.
 * Save takes no arguments.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Tools.FileProcessing
{
    public interface ISavedChunks : IReleasable
    {
        void Add(List<Vector2i> changedChunks);

        HashSet<Vector2i> Load(SingleplayerMapType mapType);

        void Save();
    }
}
