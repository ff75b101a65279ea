/*
 * Living-entity contract for a singleplayer player. It holds current and default spawn positions,
 * a hotbar, and both protocol and singleplayer inventories. It adds a god-mode flag, Initialize,
 * and a DamagePlayer event carrying an optional source id and a damage type.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Singleplayer.Inventory;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Player
{
    public interface ISingleplayerPlayer : ILivingEntity
    {
        UnityEngine.Vector3 CurrentSpawnPosition { get; }
        Vector3 DefaultSpawnPosition { get; set; }
        List<int> HotBar { get; }
        pInventory Inventory { get; }
        bool IsGodMode { get; set; }
        event Action<long?, pDamageType> DamagePlayer;
        ISingleplayerInventory SingleplayerInventory { get; }

        void Initialize();
    }
}
