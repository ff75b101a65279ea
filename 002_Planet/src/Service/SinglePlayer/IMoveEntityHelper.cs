/*
 * Declares a movement helper with a settable speed: SetMoveTo takes either separate coordinates or
 * a Vector3 along with a speed, OnUpdate advances the movement, and NextRotation exposes a float
 * rotation.
 */
using Planet.Model.Singleplayer.Entity;
using UnityEngine;

namespace Planet.Service.Singleplayer
{
    public interface IMoveEntityHelper
    {
        float NextRotation { get; }
        float Speed { get; set; }

        void OnUpdate();
        void SetMoveTo(float x, float y, float z, float speed);
        void SetMoveTo(Vector3 destination, float speed);
        void SetRotation(float angle);
        void Stop();
    }
}
