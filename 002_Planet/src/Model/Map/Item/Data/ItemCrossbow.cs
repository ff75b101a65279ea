/*
 * Defines the crossbow as a single weapon with 326 durability, two textures, and fixed static
 * poses for the aiming, idle and first-person views. GetFace returns the charged texture whenever
 * an rgb value is passed, even 0, and the plain texture only when rgb is null.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemCrossbow : ItemWeapon
    {
        /// <summary>
        /// These static position and rotation pairs are shared by all crossbows, and each rotation
        /// is built from Euler angles in degrees.
        /// </summary>
        public static readonly Vector3 AimingOffsetPos = new Vector3(-0.12f, 0.31f, 0.08f);
        public static readonly Quaternion AimingRotation = Quaternion.Euler(71f, 106f, 106f);

        public static readonly Vector3 DefaultOffsetPos = new Vector3(0.03f, 0.35f, 0.11f);
        public static readonly Quaternion DefaultRotation = Quaternion.Euler(86f, 93f, 30f);

        public static readonly Vector3 FPOffsetPosition = new Vector3(-0.4f, -0.2f, -1.4f);
        public static readonly Quaternion FPRotation = Quaternion.Euler(0, -46, 0);

        public override Vector3 HandViewItemCorrectionPosition => new Vector3(1f, -0.15f, -0.15f);

        public override Vector3 HandViewItemCorrectionRotate => new Vector3(0, -40, 25);

        public override Vector3 HandViewItemCorrectionScale => Vector3.one * 4f;

        private Rect _chargedCrossbow;

        private Rect _crossbow;

        public ItemCrossbow(short id, ToolMaterial toolMaterial) : base(id, 1, toolMaterial)
        {
            MaxStackSize = 1;
            MaxDurability = 326;
        }

        public override Rect GetFace(short metadata = 0, int? rgb = default)
        {
            if (rgb == null)
                return _crossbow;
            return _chargedCrossbow;
        }

        /// <summary>
        /// Both rectangles come from TextureName, the second with the "_charged" suffix. Before
        /// this runs, GetFace returns default rectangles.
        /// </summary>
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _crossbow = atlasResources.GetBlockTextureRect(TextureName);
            _chargedCrossbow = atlasResources.GetBlockTextureRect(TextureName + "_charged");
        }
    }
}
