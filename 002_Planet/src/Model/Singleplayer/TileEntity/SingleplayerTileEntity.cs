/*
 * Base for single-player tile entities. It stores the position as a chunk coordinate plus a
 * chunk-local block position, and converts to and from world x, y, z for NBT. Subclasses supply
 * Id, Type and ApplyChange, and extend the NBT methods by calling the base first.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.TileEntity
{
    public abstract class SingleplayerTileEntity : ISingleplayerTileEntity
    {
        public abstract string Id { get; }
        public Vector3i BlockPosition { get; private set; }
        public Vector2i ChunkPosition { get; private set; }
        public virtual bool HasInventory => true;
        public virtual ItemStack[] Inventory => null;
        public virtual bool TicksUpdated => false;
        public ITileEntity TileEntity { get; private set; }
        public abstract pBlockEntityType Type { get; }
        public abstract void ApplyChange();
        public IList<IReleasable> Release() => null;
        
        public void Initialize(ITileEntity tileEntity) => TileEntity = tileEntity;

        public virtual void ReadfromNbtFile(NbtCompound tileEntityCompound)
        {
            // The stored world coordinates are split with Chunk.ToChunkPosition and
            // Chunk.ToLocalPosition into chunk and local positions.
            var x = tileEntityCompound.Get<NbtInt>("x").Value;
            var y = tileEntityCompound.Get<NbtInt>("y").Value;
            var z = tileEntityCompound.Get<NbtInt>("z").Value;
            SetPosition(Model.Map.Chunk.ToChunkPosition(new Vector3i(x, y, z)),
                Model.Map.Chunk.ToLocalPosition(new Vector3i(x, y, z)));
        }

        public void SetPosition(Vector2i chunkPos, Vector3i localPos)
        {
            ChunkPosition = chunkPos;
            BlockPosition = localPos;
        }

        public virtual void WriteToNbtFile(NbtCompound tileEntityCompound)
        {
            var position = Model.Map.Chunk.ToWorldPosition(ChunkPosition, BlockPosition);
            // The compound is cleared before writing, so subclasses must call the base first and
            // then append their tags, as the furnace and sign do.
            tileEntityCompound.Tags.Clear();
            tileEntityCompound.Tags.Add(new NbtString("id", Id));
            tileEntityCompound.Tags.Add(new NbtInt("x", position.X));
            tileEntityCompound.Tags.Add(new NbtInt("y", position.Y));
            tileEntityCompound.Tags.Add(new NbtInt("z", position.Z));
        }
    }
}
