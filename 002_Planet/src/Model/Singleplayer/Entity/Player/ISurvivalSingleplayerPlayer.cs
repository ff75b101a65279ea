/*
 * Survival-mode player contract. It adds absorption, a hunger component, an optional spawn point
 * and eating with status effects. It also offers position correction, plus Respawn, which returns
 * an optional position, and a Respawned event.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Singleplayer.Food;
using UnityEngine;
using protocol;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public interface ISurvivalSingleplayerPlayer : ISingleplayerPlayer
    {
        float Absorption { get; set; }
        ISingleplayerHunger Hunger { get; }
        Vector3? SpawnPosition { get; set; }
        event Action Respawned;

        void Eat(short id, short itemDamage, List<pStatusEffectType> effects);
        Vector3 GetCorrectedPosition(Vector3 position);
        Vector3? Respawn();
    }
}
