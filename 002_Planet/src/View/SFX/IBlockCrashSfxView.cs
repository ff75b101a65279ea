/*
 * Releasable effect that shows crash particles for a block at a position, using its metadata and
 * light color, with a separate call to swap its material.
 */
using Planet.Model.Map.Block;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.SFX
{
    // Эффект падения блока
    public interface IBlockCrashSfxView : IReleasable
    {
        void ShowCrashParticles(Vector3 pos, Block targetBlock, byte metaData, Color particlesLight);
        void UpdateMaterial(Material material);
    }
}
