/*
 * Declares the skin catalogue built from store items. Initialize fills Skins, which holds a list
 * per long key, and SkinsPacks, which holds one item per long key. The lookups translate between
 * skin product ids, skin packs, genders and textures. IsInitialized can be checked before
 * querying, and UnloadSkinTextures is a separate call from Initialize.
 */
using Planet.Enums;
using Planet.Model.Store;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Attributes;

namespace Planet.Service.Skin
{
    [Wrappable]
    public interface ISkinService
    {
        bool IsInitialized { get; }

        Dictionary<long, List<IProductStoreItem>> Skins { get; }

        Dictionary<long, IProductStoreItem> SkinsPacks { get; }

        IProductStoreItem GetSkinByProductId(long productid);

        Gender GetSkinGenderByProductId(long productId);

        long GetSkinIdByGender(Gender gender);

        IProductStoreItem GetSkinPackBySkinProductId(long skinProductId);

        string GetSkinPackSpriteNameBySkinProductId(long skinProductId);

        List<IProductStoreItem> GetSkinsBySkinPackProductId(long skinPackId);

        Texture GetSkinTextureBySkinProductId(long skinId);

        void Initialize(List<IProductStoreItem> productStoreItems, bool isDefaults = false);

        bool IsSkinFromDefaultSkinPack(long skinId);

        void UnloadSkinTextures();
    }
}
