/*
 * A transparent cross pane that draws one texture, loaded from TextureName, for every face and for
 * every neighbour arrangement.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class GlassPane : CrossPaneBlock
    {
        public GlassPane(byte id, BlockMaterial material) : base(id, material)
        {
            IsTransparent = true;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            return _texture;
        }

        /// <summary>
        /// The same rectangle is returned whatever the face and neighbour, so connected and lone
        /// panes look alike.
        /// </summary>
        public override Rect GetTexture(CubeFace face, CrossPaneNeighbor neighbor)
        {
            return _texture;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _texture = atlasResources.GetBlockTextureRect(TextureName);
        }

        private Rect _texture;
    }
}
