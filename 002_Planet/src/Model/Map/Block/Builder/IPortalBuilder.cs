/*
 * Adds portal state to the block builder: a nullable chunklet position, plus calls to check
 * visibility, deactivate, and enable or disable.
 */
using JetBrains.Annotations;
using Planet.Tools.Map;

namespace Planet.Model.Map.Block.Builder
{
    public interface IPortalBuilder : IBlockBuilder
    {
        [CanBeNull] Vector3i? ChunkletPosition { get; }

        void CheckVisibility();
        void DeactivatePortal();
        void SetEnabled(bool enable);
    }
}
