/*
 * Pooled player icon set up with a texture. It can be rotated, colored, reskinned, animated or
 * have its renderer toggled, and it has a write-only Blackened flag and a click event.
 */
using System;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.Shared.PlayerIcon
{
    public interface IPlayerIcon : IPoolable, IRuntimeInstantiatedItem
    {
        event Action Clicked;

        bool Blackened { set; }

        void EnablePlayerRenderer(bool state);
        void Initialize(Texture texture);
        void Rotate(float angle);
        void SetAnimationState(bool state);
        void SetColor(Color color);
        void SetSkin(Texture texture);
    }
}
