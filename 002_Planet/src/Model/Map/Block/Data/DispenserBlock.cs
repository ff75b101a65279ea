/*
 * A stone container block that can face any of six directions, including straight up or down.
 * GetMetadata stores codes 0–5, and GetDirection decodes them with bit 0x08 ignored. GetFace
 * textures vertical dispensers straight from metadata, while horizontal ones go through
 * TransformFace with the caller's direction.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class DispenserBlock : DirectionalBlock
    {
        protected Rect TextureFront;

        protected Rect TextureFrontTop;
        protected Rect TextureSide;
        protected Rect TextureTop;

        public override bool CanBeOpen => true;

        public DispenserBlock(byte id)
            : base(id, BlockMaterial.Stone)
        {
            BlockContainer = true;
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // Horizontal codes decode to the opposite of the direction GetMetadata stored them
            // from. North is written as 2, which reads back as South, and East is written as 4,
            // which reads back as West. Codes 0 and 1 keep Bottom and Top.
            switch ((byte)(direction & ~(0x08)))
            {
                case 3: return CardinalDirections.North;
                case 2: return CardinalDirections.South;
                case 5: return CardinalDirections.East;
                case 4: return CardinalDirections.West;
                case 0: return CardinalDirections.Bottom;
                case 1: return CardinalDirections.Top;
                default: return CardinalDirections.North;
            }
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Codes 0 and 1 skip rotation. The face on the dispenser's own side, Bottom for 0 and
            // Top for 1, gets dispenser_top, and every other face gets furnace_top, so a vertical
            // dispenser shows no side texture.
            switch ((byte)(metadata & ~(0x08)))
            {
                case 0:
                    return face == CubeFace.Bottom ? TextureFrontTop : TextureTop;
                case 1:
                    return face == CubeFace.Top ? TextureFrontTop : TextureTop;
            }

            // Top and Bottom use furnace_top, the face that rotates to Front gets dispenser_front,
            // and the rest get furnace_side.
            face = TransformFace(face, dir);
            switch (face)
            {
                case CubeFace.Top: return TextureTop;
                case CubeFace.Front: return TextureFront;
                case CubeFace.Bottom: return TextureTop;
                default: return TextureSide;
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            switch (direction)
            {
                case CardinalDirections.Bottom: return new BlockMetadata { DataLo = 0 };
                case CardinalDirections.Top: return new BlockMetadata { DataLo = 1 };
                case CardinalDirections.North: return new BlockMetadata { DataLo = 2 };
                case CardinalDirections.South: return new BlockMetadata { DataLo = 3 };
                case CardinalDirections.East: return new BlockMetadata { DataLo = 4 };
                case CardinalDirections.West: return new BlockMetadata { DataLo = 5 };
                // This is reached only for values outside the six listed and uses
                // DirectionalBlock's encoding.
                default: return base.GetMetadata(direction, cursorPos);
            }
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            // Metadata 2 with North takes the horizontal branch of GetFace, so the preview puts
            // the front texture on whichever face TransformFace maps to Front.
            return GetFace(face, CardinalDirections.North, 2);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            TextureSide = atlasResources.GetBlockTextureRect("furnace_side");
            TextureTop = atlasResources.GetBlockTextureRect("furnace_top");
            TextureFront = atlasResources.GetBlockTextureRect("dispenser_front");
            TextureFrontTop = atlasResources.GetBlockTextureRect("dispenser_top");
        }

        public override CubeFace TransformFace(CubeFace localFace, CardinalDirections dir)
        {
            // Vertical directions return the face unchanged instead of indexing the base rotation
            // table.
            if (dir == CardinalDirections.Top || dir == CardinalDirections.Bottom)
                return localFace;
            return base.TransformFace(localFace, dir);
        }
    }
}
