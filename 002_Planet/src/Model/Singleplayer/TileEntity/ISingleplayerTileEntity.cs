/*
 * Releasable singleplayer wrapper around an ITileEntity. Initialize binds the wrapped entity, and
 * SetPosition records chunk and local block coordinates. ReadfromNbtFile and WriteToNbtFile
 * persist it, and ApplyChange is also declared. It reports its protocol type, whether it has an
 * inventory and its contents, and whether it takes tick updates.
 */
using LibNbt.Tags;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ISingleplayerTileEntity : IReleasable
    {
        Vector3i BlockPosition { get; }
        Vector2i ChunkPosition { get; }
        bool HasInventory { get; }
        ItemStack[] Inventory { get; }
        bool TicksUpdated { get; }
        ITileEntity TileEntity { get; }
        pBlockEntityType Type { get; }

        void ApplyChange();

        void Initialize(ITileEntity tileEntity);
        void ReadfromNbtFile(NbtCompound tileEntityCompound);

        void SetPosition(Vector2i chunkPos, Vector3i localPos);

        void WriteToNbtFile(NbtCompound tileEntityCompound);
    }
}
