/*
 * Describes a thin tripwire line that scans its horizontal neighbours to decide how it is drawn.
 * Neighbours with id 131 and metadata bit 0x4 count as hooks. Neighbours that are another tripwire
 * or have id 131 count as connections. Both scans return a byte with bit 0x10 << i set for the
 * i-th direction, and GetVisibleFaces turns these bytes into face flags and a vertex count for the
 * builder.
 */
using Zenject;

using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class TripwireBlock : Block
    {
        private Rect _lineTexture;

        public override bool IsInteractive => true;

        public TripwireBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            IsTranslucent = true;
            LightOpacity = 0;
        }

        public byte CheckAttachingToHook(Vector3i position)
        {
            // With four directions the bits are 0x10, 0x20, 0x40 and 0x80, the same layout
            // CheckConnectingToBlocks uses.
            byte attachment = 0;

            for (int i = 0; i < Vector3i.HorizontalDirections.Length; i++)
                if (IsAttachedToHook(position, Vector3i.HorizontalDirections[i]))
                    attachment |= (byte) (0x10 << i);

            return attachment;
        }

        public byte CheckConnectingToBlocks(Vector3i position)
        {
            byte connections = 0;

            for (int i = 0; i < Vector3i.HorizontalDirections.Length; i++)
                if (IsConnectedTo(position, Vector3i.HorizontalDirections[i]))
                    connections |= (byte) (0x10 << i);

            return connections;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // There is no need in collision mesh
            return new Bounds[0];
        }

        public override Vector2 GetCrashParticleFace(byte metaData = default(byte))
        {
            // Crash particles take the position of the front face rect, which is the side variant
            // of the line texture.
            return GetFace(CubeFace.Front).position;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Top faces shift the line rect by (0, 16) and all other faces by (0, 12), using the
            // Translate extension.
            return face == CubeFace.Top
                ? _lineTexture.Translate(0, 16)
                : _lineTexture.Translate(0, 12);
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var boundingVolume = new Bounds();
            // A flat box 1/32 thick, from y 0.0625 to 0.09375, spanning the whole cell.
            var min = new Vector3(0, 0.0625f, 0);
            var max = new Vector3(1f, 0.09375f, 1f);
            boundingVolume.SetMinMax(min + position, max + position);
            return boundingVolume;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            var result = initResult | 0x10;
            var attaching = CheckAttachingToHook(worldPos);
            // Any connection doubles the base mesh from 8 to 16 vertices. Each hook adds 4 more
            // vertices and one face bit: hook 0x10 sets 1, 0x20 sets 2, 0x40 sets 4 and 0x80 sets
            // 8. For example, a connection plus a hook at bit 0x10 gives 20 vertices and
            // initResult | 0x11.
            vertexCount = CheckConnectingToBlocks(worldPos) == 0 ? 8 : 16;
            if ((attaching & 0x10) == 0x10)
            {
                result |= 1;
                vertexCount += 4;
            }
            if ((attaching & 0x20) == 0x20)
            {
                result |= 2;
                vertexCount += 4;
            }
            if ((attaching & 0x40) == 0x40)
            {
                result |= 4;
                vertexCount += 4;
            }
            if ((attaching & 0x80) == 0x80)
            {
                result |= 8;
                vertexCount += 4;
            }
            return (byte) result;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateTripwireBuilder();
            // Uses the builder's own vertex set, so the builder must be created first.
            Vertices = BlockBuilder.Vertices;
        }

        public override bool OnPlayerCollidedWithBlock(IBlocksProcessService blockProcessService,
            Vector3i position, BlockData blockData)
        {
            // Returns true only when bit 0x1 of the data is clear.
            return (blockData.Data & 1) == 0;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // TextureName comes from the base block; the rect is stored after Scale(1, 0.125), and
            // GetFace then offsets it.
            _lineTexture = atlasResources.GetBlockTextureRect(TextureName).Scale(1, 0.125f);
        }

        private bool IsAttachedToHook(Vector3i position, Vector3i direction)
        {
            var neighbourBlock = Map.GetBlockData(position + direction);
            return neighbourBlock.Id == 131 && (neighbourBlock.Metadata & 0x4) == 0x4;
        }

        private bool IsConnectedTo(Vector3i position, Vector3i direction)
        {
            var neighbourBlock = Map.GetBlockData(position + direction);
            // A neighbour with the same id as this block, or with id 131, counts as a connection;
            // unlike in IsAttachedToHook, id 131 needs no metadata bit here.
            return neighbourBlock.Id == Id || neighbourBlock.Id == 131;
        }
    }
}
