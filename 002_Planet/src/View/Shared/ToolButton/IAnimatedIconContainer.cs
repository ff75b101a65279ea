/*
 * Pooled icon container animated with its textures from a source position to a target position. It
 * keeps its source slot and raises AnimationFinished with itself.
 */
using System;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.ToolButton
{
    public interface IAnimatedIconContainer : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<IAnimatedIconContainer> AnimationFinished;

        int SourceSlot { get; }
        void Initialize(UITexture[] iconTextures, Vector3 sourcePosition, Vector3 targetPosition, int sourceSlot);
    }
}
