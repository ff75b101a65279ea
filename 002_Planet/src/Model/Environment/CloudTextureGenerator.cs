/*
 * Fills a size by size texture with white wherever noise, scaled by squared distance from the
 * center, falls below density. Other pixels keep the default transparent black, which the mesh
 * builder treats as empty.
 */
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Environment
{
    public class CloudTextureGenerator : ICloudTextureGenerator
    {
        public Texture2D GenerateTexture(int size, float density)
        {
            var texture = new Texture2D(size, size);
            var colors = new Color32[size * size];

            int seed = Random.Range(-10000, 10000);
            var center = new Vector2i(size / 2, size / 2);
            // This is the squared half-size. A pixel at an edge midpoint gets ratio 1 and
            // multiplier 2, while the center gets multiplier 0 and is white for any positive
            // density.
            float maxDist = center.X * center.X;
            for (int x = 0; x < size; x++)
            {
                int xx = x + seed;
                for (int y = 0; y < size; y++)
                {
                    int yy = y + seed;

                    float value = MathU.Clamp01(Tools.PerlinSimplexNoise.noise(xx / 5f, yy / 5f)*( Vector2i.DistanceSquared(center, new Vector2i(x,y)) /maxDist*2));
                    if (value < density)
                        colors[x + y * size] = Color.white;
                }
            }


            texture.SetPixels32(colors);
            texture.Apply();

            return texture;
        }
    }
}
