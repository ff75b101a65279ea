/*
 * Indexes store product items for skins. Initialize clears three dictionaries, then SubInitialize
 * walks the item tree recursively. The walk records skin packs by product id, qualifying skins by
 * product id, and every skin grouped under its parent pack id. Lookups read these dictionaries and
 * fall back to a default skin, pack, name or texture, with a logged error, when the service is
 * uninitialized or an id is unknown. IsInitialized becomes true only after an Initialize call
 * without isDefaults. Default data therefore fills the dictionaries while lookups still take their
 * uninitialized branches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Model.Atlas;
using Planet.Model.Store;
using Planet.Tools;
using UnityEngine;

namespace Planet.Service.Skin
{
    internal class SkinService : ISkinService
    {
        /// <summary>
        /// Product id of the default pack. The uninitialized branch of GetSkinByProductId indexes
        /// packs with it, and IsSkinFromDefaultSkinPack compares against it.
        /// </summary>
        private const int DefaultSkinPackId = -1;
        /// <summary>
        /// A skin enters _skinsDictionary only if its parent pack has exactly this many sub-items.
        /// </summary>
        private const int OriginalSkinPackItemsCount = 24;

        private readonly IAtlasResources _atlasResources;

        /// <summary>
        /// Names are lower case because callers lower-case skin names before comparing; unlisted
        /// names resolve to NotSpecified.
        /// </summary>
        private readonly Dictionary<Gender, List<string>> _genderSkinsDictionary = new Dictionary<Gender, List<string>>
        {
            {
                Gender.NotSpecified,
                new List<string>
                {
                    "bee",
                    "zombie"
                }
            },
            {
                Gender.Male,
                new List<string>
                {
                    "red",
                    "sensei",
                    "military",
                    "pirate",
                    "cop",
                    "eagle eye",
                    "thunder",
                    "robo",
                    "tux",
                    "king",
                    "vampire"
                }
            },
            {
                Gender.Female,
                new List<string>
                {
                    "emily",
                    "diana",
                    "jessica",
                    "victoria",
                    "rachel",
                    "jennifer",
                    "lily",
                    "mary",
                    "caroline",
                    "vanessa",
                    "queen"
                }
            }
        };

        private readonly Dictionary<long, IProductStoreItem> _skinPacksDictionary = new Dictionary<long, IProductStoreItem>();
        private readonly Dictionary<long, IProductStoreItem> _skinsDictionary = new Dictionary<long, IProductStoreItem>();
        /// <summary>
        /// Keyed by parent pack product id; it receives every skin, including those
        /// _skinsDictionary rejects.
        /// </summary>
        private readonly Dictionary<long, List<IProductStoreItem>> _skinsInSkinPack = new Dictionary<long, List<IProductStoreItem>>();

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Logs when uninitialized but still returns the dictionary, which may hold default data or
        /// be empty.
        /// </summary>
        public Dictionary<long, List<IProductStoreItem>> Skins
        {
            get
            {
                if (!IsInitialized)
                {
                    SLogger.LogError(SLogger.LogComponents.Store, "SkinService wasn't initialized");
                }

                return _skinsInSkinPack;
            }
        }

        public Dictionary<long, IProductStoreItem> SkinsPacks
        {
            get
            {
                if (!IsInitialized)
                {
                    SLogger.LogError(SLogger.LogComponents.Store, "SkinService wasn't initialized");
                }

                return _skinPacksDictionary;
            }
        }

        public SkinService(IAtlasResources atlasResources)
        {
            _atlasResources = atlasResources;
        }

        public IProductStoreItem GetSkinByProductId(long productId)
        {
            IProductStoreItem skin;

            if (IsInitialized)
            {
                // Searched by ProductId across the values, not by dictionary key.
                skin = _skinsDictionary.Values.FirstOrDefault(s => s.ProductId == productId);

                if (skin == null)
                {
                    SLogger.LogWarning(SLogger.LogComponents.Store, () => "Invalid SkinId. Can't find skin with such Id");
                    // An unknown id falls back to the first skin in enumeration order; First
                    // throws if no skin was indexed.
                    skin = _skinsDictionary.First().Value;
                }
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, "SkinService wasn't initialized");

                // Builds a placeholder named after Skin.Red with id 0. Its parent comes from the
                // default pack, and the indexer throws KeyNotFoundException if that pack was never
                // recorded.
                skin = new DefaultProductStoreItem();
                ((IDefaultProductStoreItem)skin).Initialize(0, Planet.Enums.Skin.Red.ToString(), _skinPacksDictionary[DefaultSkinPackId], ClientProductType.Skin);
            }

            return skin;
        }

        public Gender GetSkinGenderByProductId(long productId)
        {
            // Checks the male list, then the female list; "bee", "zombie" and unlisted names fall
            // to NotSpecified.
            var name = GetSkinByProductId(productId).Name.ToLower();

            if (_genderSkinsDictionary[Gender.Male].Contains(name))
            {
                return Gender.Male;
            }

            if (_genderSkinsDictionary[Gender.Female].Contains(name))
            {
                return Gender.Female;
            }

            return Gender.NotSpecified;
        }

        public long GetSkinIdByGender(Gender gender)
        {
            // Picks a name from the gender's list and returns the key of the first skin whose
            // lower-cased name matches, or 0 if none does.
            var name = _genderSkinsDictionary[gender].GetRandomItem();

            return
                _skinsDictionary
                    .Where(item => item.Value.Name.ToLower() == name)
                    .Select(item => item.Key)
                    .FirstOrDefault();
        }

        public IProductStoreItem GetSkinPackBySkinProductId(long skinProductId)
        {
            IProductStoreItem skinPack = null;

            if (IsInitialized)
            {
                var skin = _skinsDictionary.Values.FirstOrDefault(i => i.ProductId == skinProductId);

                if (skin == null)
                {
                    SLogger.LogError(SLogger.LogComponents.Store, $"Invalid SkinId. Can't find skin with such Id: {skinProductId}");
                    // An unknown skin falls back to the first pack in enumeration order; the
                    // uninitialized path returns null instead.
                    skinPack = _skinPacksDictionary.Values.First();
                }
                else
                {
                    // Resolved through the skin's parent product id.
                    skinPack = _skinPacksDictionary[skin.Parent.ProductId];
                }
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, "SkinService wasn't initialized");
            }

            return skinPack;
        }

        public string GetSkinPackSpriteNameBySkinProductId(long skinProductId)
        {
            // Misses return "Default/Red". A hit joins the pack key and the skin key, so pack key
            // A and skin key B give "A/B".
            var skinPackName = "Default";
            var skinName = "Red";

            if (IsInitialized)
            {
                if (_skinsDictionary.ContainsKey(skinProductId))
                {
                    var skin = _skinsDictionary[skinProductId];
                    skinName = skin.Key;
                    skinPackName = _skinPacksDictionary[skin.Parent.ProductId].Key;
                }
                else
                {
                    SLogger.LogError(SLogger.LogComponents.Store, $"Missing skin in skins collection - id: {skinProductId}");
                }
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, "SkinService wasn't initialized");
            }

            return $"{skinPackName}/{skinName}";
        }

        public List<IProductStoreItem> GetSkinsBySkinPackProductId(long skinPackId)
        {
            // No IsInitialized check here. An unknown pack id gets a new empty list, which is not
            // stored.
            if (_skinsInSkinPack.ContainsKey(skinPackId))
            {
                return _skinsInSkinPack[skinPackId];
            }

            SLogger.LogError(SLogger.LogComponents.Store, $"Missing skin pack with id:{skinPackId}");
            return new List<IProductStoreItem>();
        }

        public Texture GetSkinTextureBySkinProductId(long skinId)
        {
            if (IsInitialized)
            {
                if (_skinsDictionary.ContainsKey(skinId))
                {
                    var skinStoreItem = _skinsDictionary[skinId];

                    if (_skinPacksDictionary.ContainsKey(skinStoreItem.Parent.ProductId))
                    {
                        return _atlasResources.GetPlayerSkinTexture(_skinPacksDictionary[skinStoreItem.Parent.ProductId].Key, skinStoreItem.Key);
                    }

                    SLogger.LogError(SLogger.LogComponents.Store, $"Missing skin pack in skins collection - id: {skinStoreItem.Parent}");
                }
                else
                {
                    SLogger.LogError(SLogger.LogComponents.Store, $"Missing skin in skins collection - id: {skinId}");
                }
            }
            else
            {
                SLogger.LogError(SLogger.LogComponents.Store, "SkinService wasn't initialized");
            }

            // Every miss or uninitialized path ends with the Default/Red texture.
            return _atlasResources.GetPlayerSkinTexture("Default", "Red");
        }

        public void Initialize(List<IProductStoreItem> productStoreItems, bool isDefaults = false)
        {
            // Cleared first, so a repeat call replaces the previous index instead of merging into
            // it.
            _skinPacksDictionary.Clear();
            _skinsDictionary.Clear();
            _skinsInSkinPack.Clear();
            // Set before the walk: passing isDefaults fills the dictionaries but leaves
            // IsInitialized false.
            IsInitialized = !isDefaults;

            SubInitialize(productStoreItems);
        }

        public bool IsSkinFromDefaultSkinPack(long skinId)
        {
            var skinPack =  GetSkinPackBySkinProductId(skinId);
            // GetSkinPackBySkinProductId returns null whenever the service is uninitialized; like
            // the other lookups, that falls back to the default pack.
            return skinPack == null || skinPack.ProductId == DefaultSkinPackId;
        }

        public void UnloadSkinTextures()
        {
            _atlasResources.UnloadPlayerSkinTextures();
        }

        private void SubInitialize(IEnumerable<IProductStoreItem> productStoreItems)
        {
            foreach (var skinStoreItem in productStoreItems)
            {
                switch (skinStoreItem.Type)
                {
                    case ClientProductType.Pack:
                        // A pack holding sub-packs is not recorded; only its children are walked.
                        // A skin pack is recorded and then descended into. A duplicate pack id is
                        // logged and its skins are skipped.
                        if (skinStoreItem.SubItems.Any(i => i.IsPack))
                        {
                            SubInitialize(skinStoreItem.SubItems);
                        }
                        else if (skinStoreItem.IsSkinPack)
                        {
                            if (_skinPacksDictionary.ContainsKey(skinStoreItem.ProductId))
                            {
                                SLogger.LogError(SLogger.LogComponents.Store, $"Duplicate Skin Pack Id: {skinStoreItem.ProductId}; key: {skinStoreItem.Key}! This shouldn't happen ©");
                            }
                            else
                            {
                                _skinPacksDictionary.Add(skinStoreItem.ProductId, skinStoreItem);
                                SubInitialize(skinStoreItem.SubItems);
                            }
                        }
                        break;
                    case ClientProductType.Skin:
                        {
                            // The group list for the parent pack is created before the duplicate
                            // check, so even rejected skins have a list to join.
                            if (!_skinsInSkinPack.ContainsKey(skinStoreItem.Parent.ProductId))
                            {
                                _skinsInSkinPack.Add(skinStoreItem.Parent.ProductId, new List<IProductStoreItem>());
                            }

                            // A duplicate product id is logged and not indexed again, but it is
                            // still appended to the group below.
                            if (_skinsDictionary.ContainsKey(skinStoreItem.ProductId))
                            {
                                SLogger.LogError(SLogger.LogComponents.Store, $"Duplicate Skin ProductId {skinStoreItem.ProductId}!");
                            }
                            else if (skinStoreItem.Parent != null &&
                                     LanguageWrapper.Exist(skinStoreItem.Parent.Key, "StoreProducts") &&
                                     skinStoreItem.Parent.SubItems.Count == OriginalSkinPackItemsCount)
                            {
                                // Indexed only when the parent exists, has a "StoreProducts"
                                // localization entry for its key, and has exactly
                                // OriginalSkinPackItemsCount sub-items.
                                _skinsDictionary.Add(skinStoreItem.ProductId, skinStoreItem);
                            }

                            // Every skin, whether indexed or not, is appended to its parent pack's
                            // group.
                            _skinsInSkinPack[skinStoreItem.Parent.ProductId].Add(skinStoreItem);
                            break;
                        }
                }
            }
        }

    }
}
