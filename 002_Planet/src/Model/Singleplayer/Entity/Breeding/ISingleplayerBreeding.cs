/*
 * Contract for an entity breeding component. It holds a short in-love value and reports hunger and
 * in-love state. It checks mating partners and breeding items, accepts food, resets love and
 * starts a cooldown. It also persists to NBT, can be switched on or off, and updates each tick.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Map.Item;
using Planet.Service.Singleplayer.Components;

namespace Planet.Model.Singleplayer.Entity.Breeding
{
    public interface ISingleplayerBreeding : IEntityComponent
    {
        bool Enabled { get; }
        short InLove { get; set; }
        bool IsHunger { get; }
        bool IsInLove { get; }
        bool CanMateWith(IAgeableEntity animal);
        bool Eat(ItemStack item);
        bool IsBreedingItem(ItemStack itemStack);
        void LoadFromNbt(NbtCompound compound);

        void ResetInLove();

        void SaveToNbt(List<NbtTag> tags);

        void SetActive(bool isActive);

        void StartCooldown();

        void UpdateTick();
    }
}
