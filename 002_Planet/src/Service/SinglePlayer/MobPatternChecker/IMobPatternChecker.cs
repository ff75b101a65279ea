/*
 * Declares a pattern check on a world position that returns bool; properties expose a list of
 * block positions to remove, a map entity type and a mob spawn position.
 */
using System.Collections.Generic;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.SinglePlayer.MobPatternChecker
{
    public interface IMobPatternChecker : IReleasable{
        List<Vector3i> BlocksForRemove { get; }
        protocol.pMapEntityType MapEntityType { get; }
        Vector3 MobSpawnPosition { get; }
        bool Check(Vector3i worldPosition);
    }
}
