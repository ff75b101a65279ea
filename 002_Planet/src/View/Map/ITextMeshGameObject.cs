/*
 * Pooled, runtime-created text object. Init sets its text, and SetConfiguration places it using a
 * world position, an angle, a Z offset and a correction vector.
 */
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Map
{
    public interface ITextMeshGameObject : IPoolable, IRuntimeInstantiatedItem
    {
        void Init(string text);
        void SetConfiguration(Vector3 worldPos, float angle, float offsetZ, Vector3 correction);
    }
}
