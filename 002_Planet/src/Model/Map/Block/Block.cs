/*
 * Describes one kind of block. It holds flags taken from its material, hardness and resistance,
 * light opacity, a texture rect and a mesh builder, plus default collision, placement, redstone
 * and interaction behaviour that subclasses override. Per-cell state is not stored here; it
 * arrives as BlockData values or is read from the map. Set* methods return the same instance so
 * configuration calls can chain. InitBuilder must run before SetMap for the builder to receive the
 * map, SetMap before any map-reading method, and SetTextureName then RegisterTexture before
 * GetFace returns a real rect.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Model.Map.Block
{
    public class Block
    {
        /// <summary>
        /// Bounds for the random offset GetCrashParticleFace adds to the Left preview face's x and
        /// y; see that method for the clamp.
        /// </summary>
        protected const float MaxParticleFaceOffsetX = .02f;
        protected const float MaxParticleFaceOffsetY = .04f;
        /// <summary>
        /// Face-mask value with only the bit GetVisibleFaces sets when a neighbour is not loaded.
        /// </summary>
        public const byte Full = 0x80;
        /// <summary>
        /// Also used by the constructor as the light opacity of a block whose material is neither
        /// transparent nor translucent.
        /// </summary>
        public const int MaxRedstonePower = 15;
        protected const float MinParticleFaceOffset = .0f;
        public const int MinRedstonePower = 0;
        protected const float ParticleFaceAdjustFactor = .015f;
        /// <summary>
        /// Shared by every block instance; in this class only GetCrashParticleFace draws from it.
        /// </summary>
        protected static readonly System.Random Rnd = new System.Random();

        public string KeyName { get; private set; }
        protected IBlockBuilder BlockBuilder { get; set; }
        public bool BlockContainer { get; protected set; }
        public float BlockHardness { get; protected set; }
        public float BlockResistance { get; protected set; }
        public virtual bool CanBeOpen => false;
        public bool CanProvidePower { get; protected set; }
        protected virtual Vector3 DefaultSize => Vector3.one;
        public bool DontAddToPalette { get; private set; }
        public virtual Vector3 DroppableItemScale => new Vector3(.3f, .3f, .3f);
        public int FuelTime { get; private set; }
        public float IconLocalYScale { get; protected set; }
        public byte Id { get; private set; }
        private Rect _texture;
        protected IMap Map;
        /// <summary>
        /// A hardness of -1 marks an unbreakable block (see SetBlockUnbreakable); the comparison is
        /// approximate so float rounding does not matter.
        /// </summary>
        public bool IsBlockBreakable => !MathU.Approximately(BlockHardness, -1f);
        public bool IsCube { get; protected set; }
        /// <summary>
        /// BlockDataFactory reads this to set the opaque flag in each cell's data byte.
        /// </summary>
        public virtual bool IsFullyOpaque => Material.IsOpaque && IsCube;
        public virtual bool IsInteractive => false;
        public bool IsLava => Id == (int) BlocksList.Lava || Id == (int) BlocksList.StillLava;
        /// <summary>
        /// Blocks that can provide power are excluded even when they are opaque full cubes.
        /// </summary>
        public bool IsNormalCube => Material.IsOpaque && IsCube && !CanProvidePower;
        public bool IsSolid => Material.IsSolid;
        public bool IsStub => Id == (int) BlocksList.StubBlock;
        public bool IsTranslucent { get; protected set; }
        public bool IsTransparent { get; protected set; }
        public bool IsValid { get; private set; }
        public bool IsWater => Id == (int) BlocksList.Water || Id == (int) BlocksList.StillWater;
        public ItemCategory ItemCategory { get; private set; }
        public byte LightOpacity { get; protected set; }
        public BlockMaterial Material { get; private set; }
        protected string Name { get; private set; }
        public float Slipperiness { get; set; }
        public virtual int SubBlocksCount => 1;
        protected string TextureName { get; private set; }
        public Vector3[][] Vertices { get; protected set; }

        public readonly Vector3 DefaultCursorSize = new Vector3(.05f, .05f, .05f);

        public Block(byte id, BlockMaterial material)
        {
            Id = id;
            Material = material;
            IsTransparent = material.IsTransparent;
            // Liquids count as translucent except the two lava ids, so water is translucent and
            // lava is not.
            IsTranslucent = material.IsLiquid && Id != (int) BlocksList.Lava && Id != (int) BlocksList.StillLava;
            Slipperiness = .6f;
            BlockContainer = false;
            IsCube = true;
            IconLocalYScale = 1f;
            // Light passes fully (0) through transparent or translucent materials; any other
            // material blocks it at 15.
            LightOpacity = (byte) (IsTransparent || material.IsTranslucent ? 0 : MaxRedstonePower);
        }

        public override string ToString()
        {
            return "Block id: " + Id;
        }

        /// <summary>
        /// Tests each box from GetCollisionBoundingBoxes against the entity box without stopping
        /// early, so every overlapping box is collected. Returns true if at least one overlaps. A
        /// null list only tests, which is how HasCollision uses it.
        /// </summary>
        public bool AddCollisionBoxesToList(int x, int y, int z, BlockData blockData, Bounds entityAABB,
            List<Bounds> collisionList)
        {
            Bounds[] boxes = GetCollisionBoundingBoxes(new Vector3i(x, y, z), blockData.Metadata);
            bool colliding = false;

            for (int i = 0; i < boxes.Length; i++)
            {
                if (entityAABB.Overlaps(boxes[i]))
                {
                    if (collisionList != null)
                    {
                        collisionList.Add(boxes[i]);
                    }

                    colliding = true;
                }
            }

            return colliding;
        }

        public virtual void BreakBlock(IBlocksProcessService blockProcessService, Vector3i position,
            float? particlesLight = null, bool sendEvent = true)
        {
            // Unbreakable blocks stay in place; sendEvent is passed for both of RemoveBlockData's
            // flags.
            if (IsBlockBreakable)
            {
                blockProcessService.RemoveBlockData(position, sendEvent, sendEvent);
            }
        }

        public bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight, BlockData blockData,
            Block block, int rgb = -1)
        {
            // Returns false when no builder is set, for example when InitBuilder has not run.
            return BlockBuilder == null ? false : BlockBuilder.Build(localPos, worldPos, mesh, onlyLight, blockData, block, rgb);
        }

        public bool Build(Vector3i localPos, Vector3i worldPos, IMeshData mesh, bool onlyLight, BlockData blockData,
            Block block, ITextMeshGameObject textMesh)
        {
            return BlockBuilder == null ? false : BlockBuilder.Build(localPos, worldPos, mesh, onlyLight, blockData, block, textMesh);
        }

        public IMeshData BuildTool(byte metaData)
        {
            if (BlockBuilder == null)
            {
                // Without a builder, callers get the shared empty mesh instead of null.
                return MeshData.Empty;
            }
            return BlockBuilder.BuildSimple(this, metaData);
        }

        public virtual bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The target cell is the neighbour of the hit block on the clicked side.
            Vector3i pos = hitPosition + (Vector3i) side;
            Block block = Map.GetBlock(pos);
            bool isSpawnChunk = Map.GetChunk(Chunk.ToChunkPosition(pos)).IsSpawnChunk;
            // Placement needs an empty or replaceable cell and a chunk that is not a spawn chunk.
            return (block == null || block.IsReplaceable(pos)) && !isSpawnChunk;
        }

        public virtual void DependentPut(IBlocksProcessService blockProcessService, byte blockData, Vector3i blockPos)
        {
        }

        public virtual Vector3i GetAlphaCoords(CubeFace face)
        {
            // Transparent blocks return the zero vector; other blocks return the direction vector
            // of the given face.
            return IsTransparent ? Vector3i.Zero : Vector3i.Directions[(int) face];
        }

        public virtual Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // A unit cube anchored at the cell corner: position (2,3,4) gives centre
            // (2.5,3.5,4.5), spanning 2..3, 3..4 and 4..5.
            return new[] {new Bounds((Vector3) position + Vector3.one / 2, Vector3.one)};
        }

        public virtual Color GetColor(byte metadata)
        {
            return Color.white;
        }

        public virtual Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            // NextDouble()/10 - 0.015 lies in [-0.015, 0.085). Draws below 0.15 clamp to 0; for x,
            // draws from 0.35 up clamp to 0.02. The y offset can reach 0.04.
            float xFace = MathU.Clamp((float) Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, MinParticleFaceOffset, MaxParticleFaceOffsetX);
            float yFace = MathU.Clamp((float) Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor,  MinParticleFaceOffset, MaxParticleFaceOffsetY);

            // The offset shifts the position of the Left preview face's rect, so particles sample
            // a point inside the block's texture.
            return new Vector2(GetPreviewFace(CubeFace.Left, metaData).x + xFace,
                GetPreviewFace(CubeFace.Left, metaData).y + yFace);
        }

        public virtual CardinalDirections GetDirection(int direction, Vector3i position)
        {
            return GetDirection(direction);
        }

        public virtual CardinalDirections GetDirection(int direction)
        {
            return CardinalDirections.North;
        }

        public virtual Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            return _texture;
        }

        public UnityEngine.Material[] GetMaterials()
        {
            return BlockBuilder == null ? new UnityEngine.Material[0] : BlockBuilder.GetMaterials(this);
        }

        public virtual BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos, byte currentSubBlock)
        {
            // Multi-variant kinds store the chosen sub-block index as metadata; single-variant
            // kinds defer to the two-argument overload, which returns default metadata here.
            return SubBlocksCount > 1 ? new BlockMetadata(currentSubBlock, 0) : GetMetadata(direction, cursorPos);
        }

        public virtual BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            return new BlockMetadata();
        }

        public virtual string GetName(byte metadata = 0)
        {
            return Name;
        }

        public virtual ParticleProperty GetParticleProperty(Vector3i pos)
        {
            return null;
        }

        public virtual Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            // Previews always use the North orientation.
            return GetFace(face, CardinalDirections.North, metaData);
        }

        public virtual int GetRedstoneStrength(byte metadata = 0)
        {
            return 0;
        }

        public virtual Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            return new Bounds((Vector3) position + Vector3.one / 2, Vector3.one);
        }

        public virtual int GetStrongPower(Vector3i position, CardinalDirections direction)
        {
            return 0;
        }

        /// <summary>
        /// Builds a bit mask of faces to draw, one bit per entry of Vector3i.Directions, and counts
        /// 4 vertices for each visible face. Bits already set in initResult are accepted without
        /// checks. A stub neighbour sets 0x80 and leaves its face undrawn. A fully opaque neighbour
        /// or a neighbour with the same id hides the face, so water next to water draws no shared
        /// face. With air above and opaque blocks on every other side, one bit is set and
        /// vertexCount is 4.
        /// </summary>
        public virtual byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            byte result = initResult;
            Vector3i blockPos = Chunk.ToLocalPosition(worldPos);
            Vector2i chunkPos = Chunk.ToChunkPosition(worldPos);
            IChunk chunk = Map.GetChunk(chunkPos);

            vertexCount = 0;
            for (int i = 0; i < Vector3i.Directions.Length; i++)
            {
                byte faceBitIndex = (byte) (1 << i);
                if ((result & faceBitIndex) == faceBitIndex)
                {
                    vertexCount += 4;
                    continue;
                }

                BlockData neighborData;

                Vector3i neighborBlockPos = blockPos + Vector3i.Directions[i];
                // Neighbours inside this chunk's 16 x SIZE_Y x 16 bounds are read from the chunk
                // directly; others go through the map, which resolves the adjacent chunk.
                if (neighborBlockPos.X >= 0 && neighborBlockPos.X < 16 &&
                    neighborBlockPos.Y >= 0 && neighborBlockPos.Y < Chunk.SIZE_Y &&
                    neighborBlockPos.Z >= 0 && neighborBlockPos.Z < 16)
                {
                    neighborData = chunk.GetBlockData(neighborBlockPos.X, neighborBlockPos.Y, neighborBlockPos.Z);
                }
                else
                {
                    Vector3i worldNeighborBlockPos = worldPos + Vector3i.Directions[i];
                    neighborData = Map.GetBlockData(worldNeighborBlockPos.X, worldNeighborBlockPos.Y, worldNeighborBlockPos.Z);
                }

                if (neighborData.Id == (int) BlocksList.StubBlock)
                {
                    result |= 0x80;
                    continue;
                }

                // The face is hidden only when the neighbour's data carries both the solid flag
                // and the opaque flag, or the neighbour is a stub.
                if (neighborData.IsOpaque && !neighborData.IsTransparent)
                {
                    continue;
                }

                if (neighborData.Id == blockData.Id)
                {
                    continue;
                }

                result |= faceBitIndex;
                vertexCount += 4;
            }

            return result;
        }

        public virtual int GetWeakPower(Vector3i position, CardinalDirections direction)
        {
            // Reads the metadata of the cell at position and lets GetRedstoneStrength turn it into
            // power, which is 0 unless overridden.
            return GetRedstoneStrength(Map.GetBlockData(position).Metadata);
        }

        public bool HasCollision(int x, int y, int z, BlockData blockData, Bounds bounds)
        {
            return AddCollisionBoxesToList(x, y, z, blockData, bounds, null);
        }

        public virtual void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            // Vertices is copied from the new builder, so it is only set after this call.
            BlockBuilder = blockBuilderFactory.CreateSimpleBlockBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public virtual bool IsPlacedRelativePlayer()
        {
            return true;
        }

        public bool IsReplaceable(Vector3i position)
        {
            // Uses the metadata stored at position. CanBePlaced calls this on the block found in
            // that same cell.
            byte metadata = Map.GetBlockData(position).Metadata;
            return IsReplaceable(metadata);
        }

        public virtual bool IsReplaceable(byte metadata)
        {
            return Material.Replaceable;
        }

        public virtual bool IsValidMetadata(short metadata)
        {
            // Single-variant kinds accept any value. Otherwise only an upper bound is checked:
            // with 4 sub-blocks, 3 passes, 4 fails and negative values pass.
            return SubBlocksCount <= 1 || metadata < SubBlocksCount;
        }

        public virtual Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position,
            BlockData blockData, CardinalDirections playerDirection, string text)
        {
            // The player direction and text are dropped; the base three-argument overload returns
            // null.
            return OnBlockActivated(blocksProcessService, position, blockData);
        }

        public virtual Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position,
            BlockData blockData)
        {
            return null;
        }

        public virtual void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
        }

        public virtual bool OnPlayerCollidedWithBlock(IBlocksProcessService blocksProcessService, Vector3i position,
            BlockData blockData)
        {
            return false;
        }

        public virtual void RegisterTexture(IAtlasResources atlasResources)
        {
            // Every face in GetFace uses this one rect unless a subclass overrides GetFace.
            _texture = atlasResources.GetBlockTextureRect(TextureName);
        }

        public Block SetBlockUnbreakable()
        {
            SetHardness(-1f);
            return this;
        }

        public Block SetDontAddToPalette(bool dontAdd = true)
        {
            DontAddToPalette = dontAdd;
            return this;
        }

        public Block SetFuelTime(int fuelTime)
        {
            FuelTime = fuelTime;
            return this;
        }

        /// <summary>
        /// Resistance is raised to at least five times the hardness. Hardness 2 with resistance 0
        /// gives 10, while an existing 12 stays. Calling SetResistance afterwards overwrites the
        /// value.
        /// </summary>
        public Block SetHardness(float hardness)
        {
            BlockHardness = hardness;
            if (BlockResistance < hardness * 5f)
                BlockResistance = hardness * 5f;
            return this;
        }

        public Block SetItemCategory(ItemCategory itemCategory)
        {
            ItemCategory = itemCategory;
            return this;
        }

        public Block SetKeyName(string name)
        {
            KeyName = name;
            return this;
        }

        public void SetMap(IMap map)
        {
            Map = map;
            // A builder created later by InitBuilder does not get the map from here, hence the
            // call order given above.
            if (BlockBuilder != null)
            {
                BlockBuilder.SetMap(map);
            }
        }

        public Block SetResistance(float resistance)
        {
            // Stores 1.25 times the argument: 8 becomes 10.
            BlockResistance = resistance * 1.25f;
            return this;
        }

        public Block SetTextureName(string textureName)
        {
            TextureName = textureName;
            return this;
        }

        public Block SetValidState(bool isValid)
        {
            IsValid = isValid;
            return this;
        }

        public virtual CubeFace TransformFace(CubeFace localFace, CardinalDirections dir)
        {
            return localFace;
        }

        public virtual void UpdateLocalization()
        {
            // Name is refreshed from the "Blocks" language table only when KeyName differs from
            // string.Empty; otherwise GetName keeps returning the previous Name.
            if (KeyName != string.Empty)
            {
                Name = LangResources.Get(KeyName, "Blocks");
            }
        }
    }
}
