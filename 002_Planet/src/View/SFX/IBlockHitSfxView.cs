/*
 * Releasable hit effect placed at a position and facing a point. It is textured by an offset and
 * tinted by a color, and has separate DigStop and material calls.
 */
using UnityEngine;
using Zenjector.Interface;
namespace Planet.View.SFX
{
    // Эффект разрушения блока
    public interface IBlockHitSfxView : IReleasable
    {
        void DigStop();
        void ItemOnHitTargetBlock(Vector3 position, Vector3 lookAt, Vector2 textureOffset, Color color);
        void UpdateMaterial(Material material);
    }
}
