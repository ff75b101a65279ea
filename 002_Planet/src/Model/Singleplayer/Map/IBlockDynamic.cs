/*
 * Per-tick block update that takes a position and a survival flag and returns positions.
 */
using System.Collections;
using System.Collections.Generic;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
    public interface IBlockDynamic
    {
        IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival);
    }
}
