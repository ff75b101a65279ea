/*
 * Draws an inventory item's icon from seven textured quads under IconContainer, using the atlas
 * materials and per-block icon scales. Initialize picks a layout by the item's inventory block
 * type: cubes get three shaded faces, stairs get six, and any other type gets one flat quad. Each
 * layout sets the enabled state of all seven quads, so an icon reused for a different kind of item
 * keeps no stale faces. The constructor captures the side quad height and the base positions of
 * the left, right and top quads. The cube and stair layouts offset from these captured values, so
 * repeated calls do not accumulate.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.ToolButton
{
    public class SpecifyToolIcon : RuntimeInstantiatedItem, ISpecifyToolIcon
    {
        [Specify("IconContainer/FlatIconSprite")]
        private UITexture _flatIconSprite = null;
        [Specify("IconContainer/IconLeftSprite")]
        private UITexture _iconLeftSprite = null;
        [Specify("IconContainer/IconRightSprite")]
        private UITexture _iconRightSprite = null;
        [Specify("IconContainer/IconTopLeftSprite")]
        private UITexture _iconTopLeftSprite = null;
        [Specify("IconContainer/IconTopRightSprite")]
        private UITexture _iconTopRightSprite = null;
        [Specify("IconContainer/IconTopSprite")]
        private UITexture _iconTopSprite = null;
        [Specify("IconContainer/IconTopTopSprite")]
        private UITexture _iconTopTopSprite = null;
        private readonly IAtlasResources _atlasResources;
        private readonly IBlockSet _blockSet;
        /// <summary>
        /// These are the prefab local positions, read once, so each layout pass offsets from them
        /// rather than from where the previous pass left the quads.
        /// </summary>
        private readonly Vector3 _leftLocalPosition;
        private readonly Vector3 _rightLocalPosition;
        /// <summary>
        /// This is the unscaled height of the side quads, read from the left sprite. Side heights
        /// and all vertical offsets are derived from it.
        /// </summary>
        private readonly int _scaleY;
        private readonly Vector3 _topLocalPosition;

        public SpecifyToolIcon(TestableGameObject testableGameObject, IBlockSet blockSet,
                               IAtlasResources atlasResources) : base(testableGameObject)
        {
            _blockSet = blockSet;
            _scaleY = _iconLeftSprite.height;
            _leftLocalPosition = _iconLeftSprite.transform.localPosition;
            _rightLocalPosition = _iconRightSprite.transform.localPosition;
            _topLocalPosition = _iconTopSprite.transform.localPosition;
            _atlasResources = atlasResources;
        }


        /// <summary>
        /// A new array is built on each read. The flat quad is at index 0, which ToolButton.Set
        /// relies on.
        /// </summary>
        public UITexture[] Sprites
        {
            get {
                return new[] { _flatIconSprite, _iconLeftSprite, _iconTopSprite, _iconRightSprite,
                               _iconTopLeftSprite, _iconTopRightSprite, _iconTopTopSprite };
            }
        }

        /// <summary>
        /// Only the flat layout uses rgb. Cube and stair layouts take their colours from the item's
        /// metadata or from fixed greys.
        /// </summary>
        public void Initialize(Item item, short metaData, float alpha = 1, int? rgb = null)
        {
            switch (item.InventoryBlockType)
            {
                case InventoryBlockType.Cube:
                    Initialize3D(item, alpha, metaData);
                    break;
                case InventoryBlockType.Stairs:
                    InitializeStairs(item, alpha, metaData);
                    break;
                default:
                    InitializePlane(item, alpha, metaData, rgb);
                    break;
            }
        }

        /// <summary>
        /// Unity's Color * float scales all four channels, so for non-opaque blocks alpha is saved
        /// and restored and only RGB darkens. For example, (1, 0.5, 0.5, 1) at brightness 0.8
        /// becomes (0.8, 0.4, 0.4, 1). For fully opaque blocks only alpha is scaled, which gives
        /// (1, 0.5, 0.5, 0.8).
        /// </summary>
        private Color GetFaceColor(ItemBlock itemBlock, Color color, float brightness)
        {
            if (itemBlock.Block.IsFullyOpaque)
            {
                color.a *= brightness;
            }
            else
            {
                float alpha = color.a;
                color *= brightness;
                color.a = alpha;
            }
            return color;
        }

        private void Initialize3D(Item item, float alpha, short metaData)
        {
            // Items with the Cube inventory type must be ItemBlock instances; otherwise this cast
            // throws InvalidCastException.
            var itemBlock = (ItemBlock) item;
            Material material = itemBlock.Block.IsFullyOpaque ? _atlasResources.NGUIOpaqueMaterial
                : _atlasResources.NGUIMaterial;

            _flatIconSprite.enabled = false;
            _iconTopLeftSprite.enabled = false;
            _iconTopRightSprite.enabled = false;
            _iconTopTopSprite.enabled = false;

            Color color = item.GetColor(metaData);
            // The caller's alpha replaces the item colour's own alpha before any face shading is
            // applied.
            color.a = alpha;

            _iconLeftSprite.enabled = true;
            _iconLeftSprite.material = material;
            _iconLeftSprite.uvRect = item.GetPreviewFace(CubeFace.Front, metaData);
            // The left quad shows the front face at 0.8, the right quad shows the left face at
            // 0.6, and the top stays at 1.0, so the top reads brightest.
            _iconLeftSprite.color = GetFaceColor(itemBlock, color, 0.8f);

            _iconRightSprite.enabled = true;
            _iconRightSprite.material = material;
            _iconRightSprite.uvRect = item.GetPreviewFace(CubeFace.Left, metaData);
            _iconRightSprite.color = GetFaceColor(itemBlock, color, 0.6f);

            _iconTopSprite.enabled = true;
            _iconTopSprite.material = material;
            _iconTopSprite.uvRect = item.GetPreviewFace(CubeFace.Top, metaData);
            _iconTopSprite.color = GetFaceColor(itemBlock, color, 1f);

            // This traces a short block. With _scaleY 40 and scale 0.5, magnitude is never
            // negative, so both side quads shift 10 against their up axis and the top quad shifts
            // 20 along its forward axis. The side heights become 20. At scale 1 nothing moves and
            // the heights stay at 40.
            float scale = _blockSet[item.BlockId].IconLocalYScale;
            _iconLeftSprite.transform.localPosition = _leftLocalPosition
                - _iconLeftSprite.transform.up * new Vector3(0f, -(1f - scale) * _scaleY / 2, 0f).magnitude;
            _iconRightSprite.transform.localPosition = _rightLocalPosition
                - _iconRightSprite.transform.up * new Vector3(0f, (1f - scale) * _scaleY / 2, 0f).magnitude;
            _iconTopSprite.transform.localPosition = _topLocalPosition
                + _iconTopSprite.transform.forward * new Vector3(0f, (1f - scale) * _scaleY, 0f).magnitude;
            // The int cast truncates: 40 * 0.33 = 13.2 gives a height of 13.
            _iconLeftSprite.height = (int) (_scaleY * scale);
            _iconRightSprite.height = (int) (_scaleY * scale);
        }

        private void InitializePlane(Item item, float alpha, short metaData, int? rgb)
        {
            // Flat items always use the translucent material, whatever the block's opacity.
            Material material = _atlasResources.NGUIMaterial;

            _iconLeftSprite.enabled = false;
            _iconRightSprite.enabled = false;
            _iconTopSprite.enabled = false;
            _iconTopLeftSprite.enabled = false;
            _iconTopRightSprite.enabled = false;
            _iconTopTopSprite.enabled = false;

            _flatIconSprite.enabled = true;
            _flatIconSprite.material = material;
            _flatIconSprite.uvRect = item.GetPreviewFace(CubeFace.Front, metaData, rgb);
            // A null conversion becomes 0. A colour of 0, or any crossbow, falls back to the
            // item's metadata colour; otherwise the packed rgb value is unpacked into a Color.
            int? convertedColor = item.ConvertColor(rgb);
            rgb = convertedColor.HasValue ? convertedColor.Value : 0;
            _flatIconSprite.color = rgb.Value == 0 || item is ItemCrossbow ? item.GetColor(metaData)
                : BlockColors.ExtractColor(rgb.Value);

            // Alpha is set after the colour because the assigned colour carries its own alpha;
            // this order makes the caller's alpha win.
            _flatIconSprite.alpha = alpha;
        }

        /// <summary>
        /// The stairs are drawn as two stacked steps. Each pair of quads shares a face rectangle,
        /// and the shading is fixed: white top, 0.78 grey front and 0.63 grey side, independent of
        /// the item's colour.
        /// </summary>
        private void InitializeStairs(Item item, float alpha, short metaData)
        {
            Material material = _atlasResources.NGUIMaterial;

            _flatIconSprite.enabled = false;

            Rect uvRect = item.GetPreviewFace(CubeFace.Top, metaData);
            Color color = new Color(1f, 1f, 1f, alpha);

            _iconTopSprite.enabled = true;
            _iconTopSprite.material = material;
            _iconTopSprite.uvRect = uvRect;
            _iconTopSprite.color = color;

            _iconTopTopSprite.enabled = true;
            _iconTopTopSprite.material = material;
            _iconTopTopSprite.uvRect = uvRect;
            _iconTopTopSprite.color = color;

            uvRect = item.GetPreviewFace(CubeFace.Front, metaData);
            color = new Color(0.78f, 0.78f, 0.78f, alpha);

            _iconLeftSprite.enabled = true;
            _iconLeftSprite.material = material;
            _iconLeftSprite.uvRect = uvRect;
            _iconLeftSprite.color = color;

            _iconTopLeftSprite.enabled = true;
            _iconTopLeftSprite.material = material;
            _iconTopLeftSprite.uvRect = uvRect;
            _iconTopLeftSprite.color = color;

            uvRect = item.GetPreviewFace(CubeFace.Left, metaData);
            color = new Color(0.63f, 0.63f, 0.63f, alpha);

            _iconRightSprite.enabled = true;
            _iconRightSprite.material = material;
            _iconRightSprite.uvRect = uvRect;
            _iconRightSprite.color = color;

            _iconTopRightSprite.enabled = true;
            _iconTopRightSprite.material = material;
            _iconTopRightSprite.uvRect = uvRect;
            _iconTopRightSprite.color = color;

            // This is the same offset and height adjustment as the cube layout, with the scale
            // looked up by item.Id. Only the lower left, right and top quads move; the TopLeft,
            // TopRight and TopTop quads keep their prefab placement.
            float scale = _blockSet[item.Id].IconLocalYScale;
            _iconLeftSprite.transform.localPosition = _leftLocalPosition
                - _iconLeftSprite.transform.up * new Vector3(0f, -(1f - scale) * _scaleY / 2, 0f).magnitude;
            _iconRightSprite.transform.localPosition = _rightLocalPosition
                - _iconRightSprite.transform.up * new Vector3(0f, (1f - scale) * _scaleY / 2, 0f).magnitude;
            _iconTopSprite.transform.localPosition = _topLocalPosition
                + _iconTopSprite.transform.forward * new Vector3(0f, (1f - scale) * _scaleY, 0f).magnitude;
            _iconLeftSprite.height = (int) (_scaleY * scale);
            _iconRightSprite.height = (int) (_scaleY * scale);
        }
    }
}
