/*
 * Builds cloud and star objects. A cloud starts as a noise texture at 1/4.5 of the requested size
 * and is turned into a flat or extruded mesh. The mesh is scaled back up by 4.5 and written into
 * the mesh of a cloud object resolved from the container. Volumetric clouds also get per-vertex
 * gray shading chosen by face direction.
 */
using System.Collections.Generic;
using Planet.Model.Atlas;
using Planet.Model.Map;
using Planet.Tools.Map;
using Planet.View.Environment;
using UnityEngine;
using Zenject;

namespace Planet.Model.Environment
{
    public class EnvironmentGameObjectFactory : IEnvironmentGameObjectFactory
    {
        private const float CloudScale = 4.5f;
        private const float VolumetricCloudThickness = 0.65f;

        /// <summary>
        /// Brightness for each axis-aligned normal: top faces are full white, sides 0.8 or 0.9, and
        /// the bottom 0.7, giving extruded clouds fake lighting.
        /// </summary>
        private readonly Dictionary<Vector3i, float> _colorMap;
        private readonly DiContainer _kernel;
        private readonly ICloudTextureGenerator _textureGenerator;
        private readonly ITextureMeshCreator _textureMeshCreator;

        public EnvironmentGameObjectFactory(DiContainer kernel, ICloudTextureGenerator textureGenerator,
            ITextureMeshCreator textureMeshCreator)
        {
            _colorMap = new Dictionary<Vector3i, float>
            {
                {Vector3i.Forward, 0.8f},
                {Vector3i.Back, 0.8f},
                {Vector3i.Right, 0.9f},
                {Vector3i.Left, 0.9f},
                {Vector3i.Up, 1},
                {Vector3i.Down, 0.7f}
            };

            _kernel = kernel;
            _textureGenerator = textureGenerator;
            _textureMeshCreator = textureMeshCreator;
        }

        public ICloudGameObject GetCloud(int cloudSize, float density, IAtlas atlas, bool volumetric)
        {
            // For example, a cloudSize of 90 gives a 20 pixel texture, and the later multiply by
            // CloudScale stretches the 20 unit mesh back to 90.
            Texture2D cloudTexture = _textureGenerator.GenerateTexture((int) (cloudSize/CloudScale), density);

            IMeshData meshData = volumetric
                ? _textureMeshCreator.TextureToMeshData(cloudTexture, VolumetricCloudThickness, false, atlas)
                : _textureMeshCreator.TextureToMeshData(cloudTexture, atlas);
            // A mask with no filled pixel, for example when density is zero or below, yields no
            // vertices, and the method then returns null instead of an object.
            if (meshData.Vertices.Count == 0)
                return null;

            for (int i = 0; i < meshData.Vertices.Count; i++)
            {
                meshData.Vertices[i] *= CloudScale;
            }

            ICloudGameObject cloudGo = _kernel.Resolve<ICloudGameObject>();
            Mesh mesh = cloudGo.MeshFilter.mesh;
            meshData.ToMesh(mesh, cloudGo.Renderer);

            if (volumetric)
            {
                // The outline vertices are not shared here (false is passed above), so each vertex
                // lies only on faces of one direction. Rounding its normal therefore gives one of
                // the six _colorMap keys.
                mesh.RecalculateNormals();

                var colors = new Color[mesh.vertexCount];
                Vector3[] normals = mesh.normals;
                for (int i = 0; i < normals.Length; i++)
                {
                    Vector3 normal = normals[i];
                    var normalCoord = new Vector3i(MathU.RoundToInt(normal.x), MathU.RoundToInt(normal.y),
                        MathU.RoundToInt(normal.z));
                    float value = _colorMap[normalCoord];

                    colors[i] = new Color(value, value, value);
                }

                mesh.colors = colors;
            }

            return cloudGo;
        }
        public IStarGameObject GetStar()
        {
            return _kernel.Resolve<IStarGameObject>();
        }
    }
}
