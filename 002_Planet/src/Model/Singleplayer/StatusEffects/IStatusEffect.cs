/*
 * Releasable status effect contract. Initialize binds it to a living entity and IsInit reports
 * that binding. After that it can be switched on or off, reset, turned into a protocol
 * pStatusEffect and persisted through NBT.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Singleplayer.Entity;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.StatusEffects
{
    public interface IStatusEffect : IReleasable
    {
        bool Enable { get; }
        bool IsInit { get; }

        pStatusEffect GetStatusEffect();

        void Initialize(ILivingEntity entity);

        void LoadFromNBT(NbtCompound compound);

        void Reset();

        void SaveToNBT(List<NbtTag> nbtList);

        void SetActive(bool isActive);
    }
}
