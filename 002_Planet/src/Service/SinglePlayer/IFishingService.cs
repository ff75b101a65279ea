/*
 * Declares a service that receives the rod position, the velocity and a two-component rotation to
 * update its state.
 */
using Zenjector.Interface;
using UnityEngine;

namespace Planet.Service.Singleplayer
{
    public interface IFishingService : IReleasable
    {
        void UpdateFishingRodState(Vector3 position, Vector3 velocity, Vector2 rotation);
    }
}
