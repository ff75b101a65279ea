/*
 * Store entry for a shop product that may own nested sub-products, which makes it a pack.
 * Initialize copies the server pShopItem fields, starts with no sub-items and then names the item
 * through the base; SetSubItems is called afterwards to attach children and classify the pack. The
 * shop item's quantity becomes the base revenue amount, and Cost drives the price text.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Tools;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Store
{
    internal class ProductStoreItem : StoreItem, IProductStoreItem
    {
        public long? Cost { get; private set; }
        public bool HasAnyItems { get; private set; }
        public bool IsPack => SubItems.Count > 0;
        public virtual bool IsSkinPack { get; private set; }
        public string Key { get; protected set; }
        public IProductStoreItem Parent { get; protected set; }
        public long ProductId { get; private set; }
        public virtual bool Purchased { get; set; }
        public int ShopId { get; private set; }
        public int ShopVersion { get; private set; }
        public List<IProductStoreItem> SubItems { get; private set; }
        public ClientProductType Type { get; protected set; }
        /// <summary>
        /// An item without a specified price shows "0".
        /// </summary>
        public override string PriceString => Cost.GetValueOrDefault().ToString();
        public override StoreItemType StoreItemType => StoreItemType.Product;

        public void Initialize(pShopItem shopItem, bool purchased, int shopId, int shopVersion, IProductStoreItem parent)
        {
            Type = shopItem.type.ToClientProductType();
            // Cost stays null unless the server marked the price as specified.
            if(shopItem.priceSpecified) Cost = shopItem.price;
            Key = shopItem.name;
            Parent = parent;
            ShopId = shopId;
            ShopVersion = shopVersion;
            Sprite = $"Product/{shopItem.name}";
            ProductId = shopItem.product_id;
            Purchased = purchased;

            // Each Initialize starts with an empty list, so IsPack is false until SetSubItems
            // supplies children.
            SubItems = new List<IProductStoreItem>();

            Initialize(shopItem.id, shopItem.quantity); //Set Name dependent on Type and Key
        }

        public void SetSubItems(List<IProductStoreItem> items)
        {
            SubItems = items;

            // A skin pack needs at least one child and every child a Skin; an empty list is never
            // a skin pack, even though TrueForAll would return true for it.
            IsSkinPack = items.Count > 0 && items.TrueForAll(i => i.Type == ClientProductType.Skin);
            // HasAnyItems is recomputed only for items that are not skin packs; a skin pack keeps
            // whatever value it already had.
            if(!IsSkinPack) HasAnyItems = items.Any(i => i.Type == ClientProductType.Item);
        }

        public override void SetName()
        {
            switch(Type)
            {
                case ClientProductType.RemoveAds:
                    Name = LangResources.Store.RemoveAds;
                    break;
                case ClientProductType.Skin:
                case ClientProductType.Item:
                {
                    // Skin and Item names come from the StoreProducts resource group keyed by Key;
                    // the TryGet result is ignored and name is used either way.
                    LangResources.TryGet(out string name, Key, "StoreProducts");
                    Name = name;
                    break;
                }
                case ClientProductType.RentChunk:
                    Name = LangResources.ChunkRent.RentChunk;
                    break;
                default:
                    SLogger.LogError($"{Type} isn't supported");
                    Name = "Missing";
                    break;
            }
        }

        /// <summary>
        /// Overload for subclasses that have no server item: revenue is 0, and shop id and version
        /// are set only after naming, so SetName must not rely on them.
        /// </summary>
        protected void Initialize(int id, int shopId, int shopVersion)
        {
            Initialize(id, 0); //Set Name dependent on Type and Key
            ShopId = shopId;
            ShopVersion = shopVersion;
        }
    }
}
