using System;
using Planet.Model.Map.Block;
using Planet.Tools.Map;
using Planet.Model.Network.Multiplayer;
using UnityEngine;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides control API of flying projectiles
    /// </summary>
    public interface IProjectileEntityView : IMapEntityView
    {
        /// <summary>
        /// Raised to ask for a hit test along the projectile ray. It passes two ids, the ray and a
        /// float, and the test itself is done by the subscriber, not by the view.
        /// </summary>
        event Action<long, long, Ray, float> CheckIntersection;

        /// <summary>
        /// Returns true if projectile is floating
        /// </summary>
        bool IsFloating { get; }

        /// <summary>
        /// True once the projectile has been fixed in place by SetStuckPosition and is no longer
        /// flying.
        /// </summary>
        bool IsStuck { get; }

        /// <summary>
        /// Sets projectile to the stand by block position with an offset related to collider and look rotation
        /// </summary>
        /// <param name="position">Position of the projectile</param>
        /// <param name="shouldBeHidden">Flag to determine if we should hide stuck projectile</param>
        void SetStuckPosition(Vector3 position, bool shouldBeHidden = false);
    }
}
