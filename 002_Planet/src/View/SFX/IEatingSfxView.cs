/*
 * Releasable effect that shows eaten particles cut from a texture rectangle and tinted by a light
 * color.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.SFX
{
    // Эффект поедание потомка грибофона/тени
    public interface IEatingSfxView : ITestableComponent, IReleasable
    {
        void ShowEatenParticles(Rect textureRect, Color particlesLight);
    }
}
