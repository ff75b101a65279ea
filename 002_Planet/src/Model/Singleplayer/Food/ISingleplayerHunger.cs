/*
 * Hunger component contract exposing a short hunger level and a ChangeHealth event with an int. It
 * takes eating, explicit hunger, movement, punching and block removal as inputs. It can be reset
 * and persisted through NBT.
 */
using System;
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Service.Singleplayer.Components;
using protocol;

namespace Planet.Model.Singleplayer.Food
{
    public interface ISingleplayerHunger : IEntityComponent
    {
        event Action<int> ChangeHealth;

        short HungerLevel { get; }

        void Eat(int id);
        void Hunger(int amount);

        void LoadFromNbt(NbtCompound compound);

        void Move(pMovementType type);

        void Moved(float dist);

        void Punch();

        void RemoveBlock();

        void Reset();

        void SaveToNbt(List<NbtTag> tags);
    }
}
