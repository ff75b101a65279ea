/*
 * Maps a consumed item to the item it turns into, or returns null when it has no such change. The
 * constructor fills two tables once: one keyed by id and metadata, one keyed by id alone. Lookups
 * try the exact key first and fall back to the id-only table. Release empties both tables, and
 * nothing refills them.
 */
using System.Collections.Generic;
using Planet.Service.Network;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Consume
{
    public class SingleplayerConsumeItemService : ISingleplayerConsumeItemService
    {
        private readonly Dictionary<ItemKey, ItemKey> _cache = new Dictionary<ItemKey, ItemKey>();
        private readonly Dictionary<int, ItemKey> _cacheWithoutMeta = new Dictionary<int, ItemKey>();


        public SingleplayerConsumeItemService()
        {
            Init();
        }

        public IList<IReleasable> Release()
        {
            _cache.Clear();
            _cacheWithoutMeta.Clear();
            return null;
        }

        /// <summary>
        /// Example: (373, 5) has no exact entry, so the id-only table answers (374, 0). (335, 1)
        /// matches neither table and returns null, because only (335, 0) was registered.
        /// </summary>
        public ItemKey? GetConsumeChangeItem(int id, int metadata = 0)
        {
            var key = new ItemKey(id, metadata);

            if (!_cache.ContainsKey(key))
            {
                return _cacheWithoutMeta.ContainsKey(id)
                    ? (ItemKey?) _cacheWithoutMeta[id]
                    : null;
            }

            return _cache[key];
        }

        private void AddConsumePair(ItemKey source, ItemKey result)
        {
            _cache[source] = result;
        }

        private void AddConsumePair(int source, ItemKey result)
        {
            _cacheWithoutMeta[source] = result;
        }

        private void Init()
        {
            AddConsumePair(new ItemKey(335, 0), new ItemKey(325, 0));

            AddConsumePair(new ItemKey(436, 0), new ItemKey(281, 0));
            AddConsumePair(new ItemKey(282, 0), new ItemKey(281, 0));
            AddConsumePair(new ItemKey(413, 0), new ItemKey(281, 0));

            AddConsumePair(373, new ItemKey(374, 0));
        }
    }
}
