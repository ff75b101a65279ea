/*
 * Declares block sound and particle effects: digging that starts from a world ray and later stops,
 * item usage at a position, item hits from an eye position within a distance, and crash particles.
 */
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.SFX
{
    public interface IBlockSfxController : IReleasable
    {
        void DigStart(Ray worldRay);
        void DigStop();
        void DisplayItemUsageEffect(ItemStack currentItem, Vector3 position);
        void ItemOnHitTargetBlock(Vector3 eyePosition, float interactionDistance);
        void ShowCrashParticles(Vector3 position, Block targetBlock, byte metaData, Color particlesLight);
    }
}
