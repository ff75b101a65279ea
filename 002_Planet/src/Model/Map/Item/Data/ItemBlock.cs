/*
 * Wraps a block from the block set as an inventory item and forwards names, colors, faces,
 * metadata checks and localization to that block. Its inventory type is Cube when the block is a
 * cube and Flat otherwise, and this type chooses the drop offset, the hand pose, and whether the
 * mesh comes from the flat item builder or from ItemMeshBuilder.BuildBlock. The anvil and cactus
 * subclasses override the type to Other. Use places the held block at the target position after a
 * placement check and a player-collision check.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{

    public class ItemBlock : Item
    {
        public Block.Block Block { get; }

        public override InventoryBlockType InventoryBlockType
        {
            get { return Block.IsCube ? InventoryBlockType.Cube : InventoryBlockType.Flat; }
        }

        /// <summary>
        /// Flat and Other both take the centered offset, and only Cube shifts by half a block.
        /// </summary>
        public override Vector3 DroppableItemOffset => InventoryBlockType != InventoryBlockType.Cube
            ? new Vector3(0, 0.9f, 0)
            : new Vector3(-0.5f, 0.9f, -0.5f);

        public override Vector3 DroppableItemScale => Block.DroppableItemScale;

        public override Vector3 HandViewItemCorrectionPosition => InventoryBlockType == InventoryBlockType.Cube
            ? new Vector3(-0.5f, -0.5f, -0.5f)
            : base.HandViewItemCorrectionPosition;


        /// <summary>
        /// Cube and Other items use zero rotation in hand.
        /// </summary>
        public override Vector3 HandViewItemCorrectionRotate => InventoryBlockType == InventoryBlockType.Flat
            ? base.HandViewItemCorrectionRotate
            : Vector3.zero;

        public override ItemCategory ItemCategory => Block.ItemCategory;

        public override int SubItemsCount => Block.SubBlocksCount;

        public ItemBlock(short id, short blockId, IBlockSet blockSet) : base(id, blockId)
        {
            Block = blockSet[blockId];
            SetIsBlock(true);
        }

        /// <summary>
        /// The item id also serves as the block id.
        /// </summary>
        public ItemBlock(short id, IBlockSet blockSet) : this(id, id, blockSet) { }

        public override Mesh BuildMesh(short metaData = 0, int? rgb = default, MeshRenderer renderer = default)
        {
            // Other goes to the block builder, as Cube does.
            return InventoryBlockType == InventoryBlockType.Flat
                ? base.BuildMesh(metaData, rgb, renderer)
                : ItemMeshBuilder.BuildBlock(this, metaData, renderer);
        }

        /// <summary>
        /// Metadata is cast to byte throughout, so values above 255 wrap: for example, 300 becomes
        /// 44.
        /// </summary>
        public override Rect GetFace(short metadata = 0, int? rgb = default)
            => Block.GetPreviewFace(CubeFace.Front, (byte)metadata);

        public override string GetName(short metadata = 0)
            => Block.GetName((byte)metadata);

        public override Color GetColor(short metadata)
            => Block.GetColor((byte)metadata);

        public override Rect GetPreviewFace(CubeFace cubeFace, short metaData = 0, int? rgb = default)
            => Block.GetPreviewFace(cubeFace, (byte)metaData);

        public override bool IsValidMetadata(short metadata)
            => Block.IsValidMetadata(metadata);

        public override void UpdateLocalization()
            => Block.UpdateLocalization();

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition,
                                 Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController,
                                 IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            if (!blockInHand.CanBePlaced(side, hitPosition))
                return false;

            // Blocks placed relative to the player take the player's facing, and all others take
            // the clicked side. The stack's damage is passed in as a byte.
            var metadata = blockInHand.GetMetadata(blockInHand.IsPlacedRelativePlayer()
                ? playerController.GetPlayerDirection()
                : side,
                hitPosition,
                (byte)itemStack.ItemDamage);

            var blockData = blockDataFactory.CreateBlockData(blockInHand);
            blockData.Data = metadata.DataLo;

            var boundingBoxes = blockInHand.GetCollisionBoundingBoxes(position, blockData.Metadata);
            // The collision test runs before any write, so a rejected placement leaves the map
            // unchanged.
            if (playerController.BoundingBoxIntersectWith(boundingBoxes))
                return false;

            blocksProcessService.PutBlockData(blockInHand.Id, blockData.Data, position);
            return true;
        }

    }
}
