/*
 * Declares a service initialized with a survival player that supplies a corrected spawn position
 * as a Vector3.
 */
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface IBedService : IReleasable
    {
        Vector3 GetCorrectedSpawnPosition();
        void Initialize(ISurvivalSingleplayerPlayer singleplayerPlayer);
    }
}
