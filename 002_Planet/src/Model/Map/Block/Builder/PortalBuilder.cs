using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a portal as a thin sheet through the middle of its cell, across x for the north and
    /// south facings (metadata 0 and 2) and across z for west and east, lit by its own cell. It
    /// remembers the chunklet of the last portal built, which is the active portal until it is
    /// deactivated; while the portals are disabled none is drawn.
    /// </summary>
    public class PortalBuilder : BlockBuilder, IPortalBuilder
    {
        private const float HalfThickness = 1f / 8;

        private readonly Vector3[][] _alongX;
        private readonly Vector3[][] _alongZ;
        private bool _enabled = true;

        public PortalBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _alongX = Offset(Bounds2Vertices(new Vector3(1f, 1f, 2 * HalfThickness)), new Vector3(0f, 0f, 0.5f - HalfThickness));
            _alongZ = Offset(Bounds2Vertices(new Vector3(2 * HalfThickness, 1f, 1f)), new Vector3(0.5f - HalfThickness, 0f, 0f));
        }

        public Vector3i? ChunkletPosition { get; private set; }

        public override Vector3[][] Vertices => _alongX;

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, int rgb = -1)
        {
            if (blockData.FacesMask == 0)
                return false;

            ChunkletPosition = Chunklet.ToChunkletPosition(worldPos);
            if (!_enabled)
                return true;

            var vertices = blockData.Metadata % 2 == 0 ? _alongX : _alongZ;
            var color = BlockColors.ExtractColor(rgb);
            for (var i = 0; i < Faces.Length; i++)
            {
                if (!onlyLight)
                    BuildFace(Faces[i], block, localPos, mesh, vertices[i], blockData.Metadata);
                BuildFaceLight(Faces[i], worldPos, mesh, color);
            }

            return true;
        }

        /// <summary>
        /// Forgets the active portal once its chunklet no longer holds portal blocks.
        /// </summary>
        public void CheckVisibility()
        {
            if (!ChunkletPosition.HasValue || Map == null)
                return;

            var chunklet = Map.GetChunkletData(ChunkletPosition.Value);
            if (chunklet.IsStub || chunklet.IsDisposed || chunklet.IsAllBLocksEmpty)
                ChunkletPosition = null;
        }

        public void DeactivatePortal()
        {
            ChunkletPosition = null;
        }

        public void SetEnabled(bool enable)
        {
            _enabled = enable;
        }

        private static Vector3[][] Offset(Vector3[][] faces, Vector3 offset)
        {
            foreach (var face in faces)
                for (var i = 0; i < face.Length; i++)
                    face[i] += offset;
            return faces;
        }
    }
}
