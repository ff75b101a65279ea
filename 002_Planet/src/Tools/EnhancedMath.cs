using UnityEngine;

namespace Planet.Tools
{
    /// <summary>
    /// Cuts parts out of a block texture's atlas rect, so that a face smaller than a full block
    /// shows only its share of the texture.
    /// </summary>
    public static class EnhancedMath
    {
        /// <summary>
        /// Steps per block texture side that Translate counts in: a 16-texel texture moves half a
        /// texel per step.
        /// </summary>
        private const float StepsPerTexture = 32f;

        /// <summary>
        /// Width and height of one block texture in atlas units: a 16 × 16 texel sprite on the
        /// 1024 × 512 atlas.
        /// </summary>
        private static readonly Vector2 TextureSize = new Vector2(16f / 1024f, 16f / 512f);

        /// <summary>
        /// Keeps the rect's corner and scales its size, for example 0.5 × 1 keeps the left half.
        /// </summary>
        public static Rect Scale(this Rect rect, float scaleX, float scaleY)
        {
            return new Rect(rect.x, rect.y, rect.width * scaleX, rect.height * scaleY);
        }

        /// <summary>
        /// Moves the rect by steps of 1/32 of a block texture: Scale(rect, 0.5, 0.5) moved by
        /// (8, 8) is the centre quarter.
        /// </summary>
        public static Rect Translate(this Rect rect, float stepsX, float stepsY)
        {
            return new Rect(rect.x + stepsX * TextureSize.x / StepsPerTexture,
                rect.y + stepsY * TextureSize.y / StepsPerTexture, rect.width, rect.height);
        }
    }
}
