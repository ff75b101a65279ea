/*
 * Base per-block behaviour object. Fluent setters configure the wrapped Block, its drops, its
 * entity type and a no-drop flag. The virtual hooks for breaking, placing, activation, collisions,
 * neighbour changes and data updates do nothing by default, so subclasses override only what they
 * need. A drop is chosen from the weighted list once any weighted entry exists, and otherwise
 * uniformly from DropsData. It then becomes an item stack with a randomly rolled count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Map
{
    public class BlockDecorator
    {
        /// <summary>
        /// SetBlock sets this to a single drop of the block's own id. The params SetDataDrops
        /// overload replaces the whole array.
        /// </summary>
        protected DropData[] DropsData;
        protected bool IsNoDrop;
        protected static System.Random Random = new System.Random();
        /// <summary>
        /// This list is created lazily by the weighted SetDataDrops overload. Once it is non-null
        /// it takes precedence over DropsData in GetRandomDropData.
        /// </summary>
        private List<KeyValuePair<DropData, float>> _weightDropData;

        public virtual Block Block { get; protected set; }
        public pMapEntityType? MapEntityType { get; private set; }

        public virtual byte DamageDropped(byte blockMetaData)
        {
            return blockMetaData;
        }

        /// <summary>
        /// Metadata passes through only when the block has more than one sub-block, so
        /// single-variant blocks roll their drop with metadata 0 before DamageDropped. IsNoDrop
        /// returns an empty list without rolling anything.
        /// </summary>
        public virtual List<pItemStack> GetDropBlocks(byte blockMetadata = 0)
        {
            var result = new List<pItemStack>();

            if (IsNoDrop)
            {
                return result;
            }

            var data = GetRandomDropData();
            blockMetadata = Block.SubBlocksCount > 1 ? blockMetadata : (byte) 0;
            AddDropItem(result, data, blockMetadata);
            return result;
        }

        [CanBeNull]
        public virtual pItemStack GetDropBlocksAfterNeighborRemove(IMap map, [NotNull] Vector3i position,
            [NotNull] Vector3i direction)
        {
            // The default null means no item drops when a neighbour is removed.
            return null;
        }

        public virtual List<pItemStack> HarvestBlock(Vector3i position, byte blockMetadata, int itemId)
        {
            return GetDropBlocks(blockMetadata);
        }

        /// <summary>
        /// Only the decorator's own Block id is compared with Farmland. For farmland, fertile means
        /// the block data at x, y, z is above zero; any other block returns false without reading
        /// the map.
        /// </summary>
        public bool IsFertile(IMap map, int x, int y, int z)
        {
            if (Block.Id == (int) BlockType.Farmland)
            {
                var blockData = map.GetBlockData(x, y, z);
                return blockData.Data > 0;
            }

            return false;
        }

        public virtual void OnBlockActivated([NotNull] IMap map, Vector3i position, byte metadata = 0)
        {
            
        }

        public virtual void OnBreakBlock(Vector3i position, byte metadata = 0)
        {
        }

        public virtual void OnEntityCollidedWithBlock(Vector3i position, bool isCollided)
        {
        }

        public virtual void OnLivingEntityCollidedWithBlock(Vector3i position, bool isCollided)
        {
        }

        public virtual void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower,
            ISingleplayerTileEntity tileEntity = null)
        {
        }
        
        public virtual void OnPutBlock(Vector3i worldPosition)
        {
        }

        [NotNull]
        public BlockDecorator SetBlock([NotNull] Block block)
        {
            Block = block;
            DropsData = new[] {new DropData((short) block.Id)};
            return this;
        }

        [NotNull]
        public BlockDecorator SetDataDrops([NotNull] params DropData[] dataDrops)
        {
            DropsData = dataDrops;
            return this;
        }

        [NotNull]
        public BlockDecorator SetDataDrops([NotNull] DropData dropData, float weight)
        {
            if (_weightDropData == null)
            {
                _weightDropData = new List<KeyValuePair<DropData, float>>();
            }

            _weightDropData.Add(new KeyValuePair<DropData, float>(dropData, weight));
            return this;
        }
        
        [NotNull]
        public BlockDecorator SetEntityType(pMapEntityType mapEntityType)
        {
            MapEntityType = mapEntityType;
            return this;
        }
        
        [NotNull]
        public BlockDecorator SetNoDrop()
        {
            IsNoDrop = true;
            return this;
        }

        public virtual void UpdateBlockData(Vector3i position, byte metadata = 0)
        {
        }
        
        /// <summary>
        /// A rolled count of zero adds nothing, so the result can be empty even without IsNoDrop.
        /// The damage value comes from DamageDropped, which subclasses may override.
        /// </summary>
        protected void AddDropItem(List<pItemStack> list, DropData data, byte metadata = 0)
        {
            var count = data.GetRandomCount();
            if (count == 0)
            {
                return;
            }
            
            list.Add(EventServiceFactory.CreatePItemStack(data.Id, DamageDropped(metadata), count));
        }
        
        protected DropData GetRandomDropData() => 
            _weightDropData != null ? GetWeightDropData() : Tools.Tools.GetRandomItem(DropsData);

        protected DropData GetWeightDropData()
        {
            var index = Tools.Tools.GetIndexByWeight(_weightDropData.Select(k => k.Value).ToArray());
            return _weightDropData[index].Key;
        }
    }
}
