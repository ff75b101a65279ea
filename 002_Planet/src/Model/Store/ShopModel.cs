/*
 * Holds one shop snapshot: its id, its version and the top-level product tree. AllItems flattens
 * the tree on first access and caches the list, so later changes to Items or SubItems are not
 * reflected in it. GetItemById searches the tree by ProductId.
 */
using System.Collections.Generic;
using Planet.Enums.Store;
using protocol;

namespace Planet.Model.Store
{
    internal class ShopModel
    {
        private List<IProductStoreItem> _allItems;
        public List<IProductStoreItem> AllItems => _allItems ?? (_allItems = GetAllItems(Items));
        public List<IProductStoreItem> Items { get; private set; }
        public int ShopId { get; private set; }
        public int ShopVersion { get; private set; }

        public ShopModel(pShopDataEvent shopDataEvent, List<IProductStoreItem> items)
        {
            ShopId = shopDataEvent.shop_id;
            ShopVersion = shopDataEvent.shop_version;
            Items = items;
        }

        public IProductStoreItem GetItemById(long itemId)
        {
            return GetItemById(Items, itemId);
        }

        /// <summary>
        /// Top-level items come first, then each item's descendants are appended in order; this
        /// recursion follows the SubItems of every item, whatever its Type.
        /// </summary>
        private static List<IProductStoreItem> GetAllItems(List<IProductStoreItem> items)
        {
            var all = new List<IProductStoreItem>(items);
            foreach(var item in items) all.AddRange(GetAllItems(item.SubItems));

            return all;
        }

        /// <summary>
        /// Depth-first search that returns the first item whose ProductId matches. It descends only
        /// into items whose Type is Pack and returns null when nothing matches.
        /// </summary>
        private static IProductStoreItem GetItemById(IEnumerable<IProductStoreItem> collection, long itemId)
        {
            foreach(var i in collection)
            {
                if(i.ProductId == itemId) return i;
                if(i.Type == ClientProductType.Pack)
                {
                    var item = GetItemById(i.SubItems, itemId);
                    if(item != null) return item;
                }
            }

            return null;
        }
    }
}
