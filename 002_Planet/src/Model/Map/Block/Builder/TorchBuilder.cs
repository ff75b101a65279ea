/*
 * Builds a torch as the inherited cross and only overrides how its vertices are placed, tilting
 * and shifting them according to Metadata so the torch leans toward a side.
 */
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    public class TorchBuilder : CrossBuilder, ITorchBuilder
    {
        public TorchBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService,
                meshDataFactory, options)
        {
        }

        protected override void AddVertices(Vector3 localPos, IMeshData mesh, BlockData blockData)
        {
            // Metadata 1 to 4 leans the torch 30 degrees about x or z and moves it toward one
            // side; any other value keeps it upright with no shift. Worked: 2 tilts it 30 degrees
            // about z and shifts it 0.6 along x and 0.1 down.
            var rotation = Quaternion.identity;
            var correction = Vector3.zero;
            switch (blockData.Metadata)
            {
                case 4:
                    rotation = Quaternion.Euler(-30, 0, 0);
                    correction = new Vector3(0, -0.1f, 0.6f);
                    break;
                case 3:
                    rotation = Quaternion.Euler(30, 0, 0);
                    correction = new Vector3(0, 0.4f, -0.45f);
                    break;
                case 2:
                    rotation = Quaternion.Euler(0, 0, 30);
                    correction = new Vector3(0.6f, -0.1f, 0);
                    break;
                case 1:
                    rotation = Quaternion.Euler(0, 0, -30);
                    correction = new Vector3(-0.45f, 0.4f, 0);
                    break;
            }

            // Rotating a copy leaves the inherited Vertices unchanged for later builds.
            var vertices = new Vector3[Vertices.Length];

            System.Array.Copy(Vertices, vertices, Vertices.Length);

            for (int i = 0; i < Vertices.Length; i++)
            {
                vertices[i] = rotation * vertices[i];
            }

            // The shift is added straight onto localPos; this method applies no half-block
            // centring of its own.
            BuildUtils.AddVertices(mesh.Vertices, vertices, localPos + correction);
        }
    }
}
