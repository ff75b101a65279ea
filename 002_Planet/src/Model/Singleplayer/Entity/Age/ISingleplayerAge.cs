/*
 * Contract for an entity component that tracks growing age and child state, with NBT load and
 * save, an activation switch and a per-tick update.
 */
using LibNbt.Tags;
using Planet.Service.Singleplayer.Components;
using System.Collections.Generic;

namespace Planet.Model.Singleplayer.Entity.Age
{
    public interface ISingleplayerAge : IEntityComponent
    {
        bool Enabled { get; }
        int GrowingAge { get; set; }
        bool IsChild { get; }

        void LoadFromNbt(NbtCompound compound);

        void SaveToNbt(List<NbtTag> tags);

        void SetActive(bool isActive);

        void UpdateTick();
    }
}
