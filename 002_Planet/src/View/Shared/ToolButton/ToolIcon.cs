/*
 * Adds scaling, clearing and stack drawing to the item icon. Scale reads the 2D size of a
 * measurement widget, which ToolButton overrides with its background. Setting Scale turns the
 * target into one uniform factor applied as local scale. Clear disables every quad, and
 * Initialize(ItemStack) draws a stack at full alpha using its item, damage and RGB.
 */
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.ToolButton
{
    public class ToolIcon : SpecifyToolIcon, IToolIcon
    {
        [Specify]
        protected virtual UIWidget _widget { get; set;}

        public ToolIcon([Resource("Prefabs/View/Shared/")] TestableGameObject testableGameObject, IBlockSet blockSet,
                        IAtlasResources atlasResources)  : base(testableGameObject, blockSet, atlasResources) {}
        
        
        public Vector2 Scale
        {
            get {
                return _widget.GetVector2Scale(false);
            }
            set {
                // The factor comes from x alone, and the y of the value is ignored. For example, a
                // widget reporting 62 wide with a target x of 31 gives a factor of 0.5.
                var factor = value.x / _widget.GetVector2Scale(false).x;
                this.SetLocalScale(factor);
            }
        }

        public virtual void Clear()
        {
            foreach (UITexture sprite in Sprites)
            {
                sprite.enabled = false;
            }
        }

        public void Initialize(ItemStack itemStack)
        {
            Initialize(itemStack.Item, itemStack.ItemDamage, rgb: itemStack.RGB);
        }
    }
}
