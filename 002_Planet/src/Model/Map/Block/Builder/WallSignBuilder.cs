using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools.Map;
using Planet.View.Map;
using Planet.Controller;
using UnityEngine;

namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Builds a sign hanging on a wall: the panel turned and moved against its wall as any
    /// asymmetric block, and its text laid on the panel's face, turned the same way.
    /// </summary>
    public class WallSignBuilder : AsymmetricBlockBuilder
    {
        private const float TextMeshOffsetZ = -0.045f;

        private readonly IThreadController _threadController;
        private readonly Vector3 _textMeshCorrection = new Vector3(0.5f, 0.5f, 0.5f);

        public WallSignBuilder(IAtlasResources atlasResources, ILightCalculationService lightCalcService,
            IMeshDataFactory meshDataFactory, IOptions options, IThreadController threadController)
            : base(atlasResources, lightCalcService, meshDataFactory, options)
        {
            _threadController = threadController;
        }

        public override bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight,
            BlockData blockData, Block block, ITextMeshGameObject textMesh)
        {
            var built = Build(localPos, worldPos, mesh, onlyLight, blockData, block);
            if (built && !onlyLight && textMesh != null)
            {
                var angle = GetAngle(block.GetDirection(blockData.Metadata));
                _threadController.AddTaskToMainThread(() =>
                {
                    textMesh.SetConfiguration((Vector3) worldPos, angle, TextMeshOffsetZ, _textMeshCorrection);
                });
            }

            return built;
        }

        /// <summary>
        /// The turn about the vertical axis that makes the text face away from the wall.
        /// </summary>
        private static float GetAngle(CardinalDirections direction)
        {
            switch (direction)
            {
                case CardinalDirections.South:
                    return 0f;
                case CardinalDirections.West:
                    return 90f;
                case CardinalDirections.East:
                    return 270f;
                default:
                    return 180f;
            }
        }
    }
}
