/*
 * Models a plant stem whose metadata is its growth stage, from 0 to 7. The stage picks one of
 * eight textures and sets the height of the selection box. Once the stem is fully grown, GetState
 * reports which side, if any, holds the fruit block whose id was passed to the constructor.
 * Placement needs the top face of a block with id 60.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class StemBlock : FlowerBlock
    {
        /// <summary>
        /// Id of the fruit block that GetState looks for among the four horizontal neighbors.
        /// </summary>
        private readonly byte _fruitId;
        private Rect _sideTexture;

        /// <summary>
        /// One texture per growth stage, loaded as stem_0 through stem_7 by RegisterTexture.
        /// </summary>
        private readonly Rect[] _textures = new Rect[8];

        public StemBlock(byte id, byte fruitId) : base(id)
        {
            _fruitId = fruitId;
            IsTransparent = true;
        }
        
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition) {
            Block block = Map.GetBlock(hitPosition.X, hitPosition.Y, hitPosition.Z);
            return base.CanBePlaced(side, hitPosition) && 
                   side == CardinalDirections.Top &&
                   block != null &&
                   block.Id == 60;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            if (face == CubeFace.Top)
                return _sideTexture;
            // Metadata is the growth stage and indexes the eight textures; a larger value, as
            // GetState does, counts as fully grown.
            return _textures[Mathf.Min(metadata, _textures.Length - 1)];
        }
        
        public override UnityEngine.Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // Height of the box top; stage 0 and any value above 7 fall to the default of 0.15,
            // and stage 7 reaches 0.98.
            float num;
            switch (metadata) {
                case 1:
                    num = 0.2f;
                    break;
                case 2:
                    num = 0.4f;
                    break;
                case 3:
                    num = 0.5f;
                    break;
                case 4:
                    num = 0.7f;
                    break;
                case 5:
                    num = 0.88f;
                    break;
                case 6:
                    num = 0.9f;
                    break;
                case 7:
                    num = 0.98f;
                    break;
                default:
                    num = 0.15f;
                    break;
            }
            var bounds = new UnityEngine.Bounds();
            // The box stays 0.3 wide, from 0.35 to 0.65 on x and z, and only its height follows
            // the stage; stage 3, for example, puts the top at y + 0.5.
            bounds.SetMinMax(new Vector3(0.35f, 0f, 0.35f) + (Vector3) position, new Vector3(0.65f, num, 0.65f) + (Vector3) position);
            return bounds;
        }

        public int GetState(int x, int y, int z) {
            // Stages below 7 return -1 without checking any neighbors.
            if (Map.GetBlockData(x, y, z).Metadata < 7)
                return -1;
            // Neighbors are checked in the order +x, -x, +z, -z, returning 0, 2, 1 and 3; if two
            // sides hold fruit, the first match wins.
            if (Map.GetBlockData(x + 1, y, z).Id == _fruitId)
                return 0;
            if (Map.GetBlockData(x - 1, y, z).Id == _fruitId)
                return 2;
            if (Map.GetBlockData(x, y, z + 1).Id == _fruitId)
                return 1;
            return Map.GetBlockData(x, y, z - 1).Id == _fruitId ? 3 : -1;
        }
        
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory) {
            BlockBuilder = blockBuilderFactory.CreateStemBuilder();
        }
        
        public override bool IsValidMetadata(short metadata)
        {
            return metadata <= 7;
        }
        
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (int i = 0; i < _textures.Length; i++)
                _textures[i] = atlasResources.GetBlockTextureRect("stem_" + i);
            _sideTexture = atlasResources.GetBlockTextureRect("stem_side");
        }
    }
}
