using Planet.Model.Map;
using Planet.Service.Singleplayer.Components;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Computes the horizontal push that flowing water gives the player.
    /// </summary>
    public interface IWaterPush : IComponent, IReleasable
    {
        /// <summary>
        /// Determine if player pushed by water and return vector
        /// </summary>
        /// <param name="min">min depth</param>
        /// <param name="max">max depth</param>
        /// <param name="map">game map</param>
        /// <param name="position">player position</param>
        Vector2 TryToPushByWater(int min, int max, IMap map, Vector3i position, float rotation);
    }
}
