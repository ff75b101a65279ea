/*
 * Grass-topped dirt whose side texture switches to a snowy one when snow lies on it. Metadata 1
 * selects the snowy sides and 0 the plain ones. OnNeighborBlockChange keeps that value in step
 * with the block above. The colour comes from the biome colour service regardless of metadata.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class DirtWithGrassBlock : Block
    {
        private readonly IBiomeColorService _biomeColorService;
        private Rect _grassBottom;
        private Rect _grassSide;
        private Rect _grassTop;
        private Rect _snowSide;

        public DirtWithGrassBlock(byte id, IBiomeColorService biomeColorService)
            : base(id, BlockMaterial.Grass)
        {
            _biomeColorService = biomeColorService;
        }

        public override Color GetColor(byte metadata)
        {
            // Every metadata value gets the same default grass colour, including the snowy
            // variant.
            return _biomeColorService.GetDefaultGrassColor();
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            if (face == CubeFace.Top)
                return _grassTop;
            if (face == CubeFace.Bottom)
                return _grassBottom;
            // Only the sides change with metadata: exactly 1 gives snow sides and any other value
            // gives grass sides.
            return metadata != 1 ? _grassSide : _snowSide;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateDirtWithGrassBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsValidMetadata(short metadata)
        {
            return metadata <= 1;
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
            // Only a change reported with direction Down is handled. The block at position is
            // tested for snow, and the block one below it is rewritten.
            if (direction != Vector3i.Down)
                return;

            var worldBlock = Map.GetBlock(position.X, position.Y, position.Z);
            var worldBlockData = Map.GetBlockData(position + Vector3i.Down);

            // Snow or CraftedSnow at position gives 1; an empty cell or any other material gives
            // 0.
            byte metadata = worldBlock != null && (ReferenceEquals(worldBlock.Material, BlockMaterial.Snow) ||
                                                   ReferenceEquals(worldBlock.Material, BlockMaterial.CraftedSnow))
                ? (byte)1
                : (byte)0;
            // Writing only on a change avoids storing a value the block already has. The stored id
            // is kept, so only the metadata moves.
            if (metadata != worldBlockData.Metadata)
                blockProcessService.PutBlockData(worldBlockData.Id, metadata, position + Vector3i.Down, false, true);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _snowSide = atlasResources.GetBlockTextureRect("snow_grass_side");

            _grassSide = atlasResources.GetBlockTextureRect("grass_side");
            _grassTop = atlasResources.GetBlockTextureRect("grass_top");
            _grassBottom = atlasResources.GetBlockTextureRect("dirt");
        }
    }
}
