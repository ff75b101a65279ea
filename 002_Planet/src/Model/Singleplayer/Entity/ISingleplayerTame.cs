/*
 * Taming component contract. It reports tamed state and the owning living entity, and recognises
 * taming items. It persists through NBT and exposes a TameStateChanged event. Tame takes the owner
 * and an optional skin-replacement flag.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Map.Item;
using Planet.Service.Singleplayer.Components;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public interface ISingleplayerTame : IEntityComponent
    {
        bool IsTamed { get; }
        ILivingEntity MobOwner { get; }
        event Action TameStateChanged;

        bool IsTamingItem(ItemStack currentItem);
        void LoadFromNbt(NbtCompound compound);
        void SaveToNbt(List<NbtTag> tags);
        void Tame(ILivingEntity owner, bool replaceSkin = false);
    }
}
