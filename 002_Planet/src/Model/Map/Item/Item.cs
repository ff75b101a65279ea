using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Builder;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item
{
    /// <summary>
    /// Base item type: holds per-type properties set through chained setters, and default
    /// behaviour (a flat sprite, no use on blocks, bare-hand strength and damage) that subclasses
    /// override. An item that places no block has its own id as BlockId.
    /// </summary>
    public class Item
    {
        private const byte DefaultMaxStackSize = 64;

        private Rect _texture;

        public Item(short id) : this(id, id)
        {
        }

        public Item(short id, short blockId)
        {
            Id = id;
            BlockId = blockId;
            MaxStackSize = DefaultMaxStackSize;
            IsValid = true;
        }

        public short BlockId { get; private set; }
        public bool DontAddToPalette { get; private set; }
        public virtual Vector3 DroppableItemCorrectionRotate => Vector3.zero;
        public virtual Vector3 DroppableItemOffset => Vector3.zero;
        public virtual Vector3 DroppableItemScale => new Vector3(.3f, .3f, .3f);
        public int FuelTime { get; private set; }
        public virtual Vector3 HandViewItemCorrectionPosition => Vector3.zero;
        public virtual Vector3 HandViewItemCorrectionRotate => Vector3.zero;
        public virtual Vector3 HandViewItemCorrectionScale => Vector3.one;

        /// <summary>
        /// Items with more than one sub-item keep the sub-item in the stack's damage value, so it
        /// is not a durability.
        /// </summary>
        public bool HasSubtypes => SubItemsCount > 1;

        public short Id { get; private set; }
        public virtual InventoryBlockType InventoryBlockType => InventoryBlockType.Flat;
        public bool IsBlock { get; private set; }
        public bool IsFood { get; private set; }
        public bool IsPotionIngredient { get; private set; }
        public bool IsValid { get; private set; }
        public virtual ItemCategory ItemCategory => _itemCategory;
        public string KeyName { get; private set; }

        /// <summary>
        /// 0 means the item does not wear out.
        /// </summary>
        public int MaxDurability { get; protected set; }

        public byte MaxStackSize { get; protected set; }
        public string Name { get; protected set; }
        public virtual int SubItemsCount => 1;
        public string TextureName { get; private set; }
        protected IItemMeshBuilder ItemMeshBuilder { get; private set; }

        private ItemCategory _itemCategory;

        public override string ToString()
        {
            return "Item id: " + Id;
        }

        /// <summary>
        /// Builds the mesh shown in the hand or on the ground; the base item is a flat sprite.
        /// </summary>
        public virtual Mesh BuildMesh(short metaData = 0, int? rgb = default, MeshRenderer renderer = default)
        {
            return ItemMeshBuilder.Build(this, metaData, rgb, renderer);
        }

        /// <summary>
        /// A bare item harvests only blocks whose material needs no tool.
        /// </summary>
        public virtual bool CanHarvestBlock(Block.Block block)
        {
            return false;
        }

        /// <summary>
        /// Tint applied to the sprite; null means none.
        /// </summary>
        public virtual int? ConvertColor(int? rgb)
        {
            return rgb;
        }

        public virtual Color GetColor(short metadata)
        {
            return Color.white;
        }

        public virtual int GetDamageVsEntity()
        {
            return 1;
        }

        public virtual Rect GetFace(short metadata = 0, int? rgb = default)
        {
            return _texture;
        }

        public virtual string GetName(short metadata = 0)
        {
            return Name;
        }

        public virtual Rect GetPreviewFace(CubeFace cubeFace, short metaData = 0, int? rgb = default)
        {
            return GetFace(metaData, rgb);
        }

        /// <summary>
        /// Digging speed factor against the block; 1 is bare-hand speed.
        /// </summary>
        public virtual float GetStrengthVsBlock(Block.Block block)
        {
            return 1.0f;
        }

        /// <summary>
        /// Called when the item hits an entity; returns whether the item took wear.
        /// </summary>
        public virtual bool HitEntity(ItemStack itemStack)
        {
            return false;
        }

        public void InitBuilder(IItemMeshBuilder itemMeshBuilder)
        {
            ItemMeshBuilder = itemMeshBuilder;
        }

        public virtual bool IsIngredient(int metadata)
        {
            return IsPotionIngredient;
        }

        public virtual bool IsValidMetadata(short metaData)
        {
            return SubItemsCount <= 1 || metaData < SubItemsCount;
        }

        /// <summary>
        /// Called after the item broke a block; returns whether the item took wear.
        /// </summary>
        public virtual bool OnBlockDestroyed(IMap map, ItemStack itemStack, byte id)
        {
            return false;
        }

        public virtual void RegisterTexture(IAtlasResources atlasResources)
        {
            _texture = atlasResources.GetBlockTextureRect(TextureName);
        }

        public Item SetDontAddToPalette(bool dontAdd = true)
        {
            DontAddToPalette = dontAdd;
            return this;
        }

        public Item SetFood()
        {
            IsFood = true;
            return this;
        }

        public Item SetFuelTime(int fuelTime)
        {
            FuelTime = fuelTime;
            return this;
        }

        public Item SetIsBlock(bool isBlock)
        {
            IsBlock = isBlock;
            return this;
        }

        public Item SetItemCategory(ItemCategory itemCategory)
        {
            _itemCategory = itemCategory;
            return this;
        }

        public Item SetKeyName(string keyName)
        {
            KeyName = keyName;
            return this;
        }

        public Item SetPotionIngredient(bool isIngredient)
        {
            IsPotionIngredient = isIngredient;
            return this;
        }

        public Item SetTextureName(string textureName)
        {
            TextureName = textureName;
            return this;
        }

        public Item SetUnstackable()
        {
            MaxStackSize = 1;
            return this;
        }

        public Item SetValidState(bool isValid)
        {
            IsValid = isValid;
            return this;
        }

        public virtual void UpdateLocalization()
        {
            // Items with an empty key keep their current name.
            if (!string.IsNullOrEmpty(KeyName))
            {
                Name = LangResources.Get(KeyName, "Items");
            }
        }

        /// <summary>
        /// Uses the item on the block at hitPosition, from the side given; position is the cell
        /// beside that face. Returns whether the use was handled; a plain item does nothing.
        /// </summary>
        public virtual bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side, Vector3i hitPosition,
            Vector3i position, IMap map, IBlockDataFactory blockDataFactory, IPlayerController playerController,
            IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            return false;
        }
    }
}
