/*
 * Arrow item variant whose sub-item count is the number of entries in Info and whose texture
 * prefix is "arrow_", which subclasses can override.
 */
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemTippedArrow : ItemArrow
    {
        #region Constructor

        public ItemTippedArrow(short id, ToolMaterial toolMaterial) : base(id, toolMaterial)
        {
        }

        #endregion

        public override int SubItemsCount
        {
            get { return Info.Count; }
        }

        public virtual string TexturePrefix
        {
            get { return "arrow_"; }
        }

        private Rect _missingTexture;
    }
}
