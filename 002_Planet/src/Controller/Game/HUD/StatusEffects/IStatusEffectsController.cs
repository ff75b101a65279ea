/*
 * Widget contract that receives the whole StatusEffect list through UpdateStatusEffects. It can be
 * reparented under a Transform and exposes an IStatusEffectItem as AnchorItem.
 */
using System.Collections.Generic;
using Planet.Model.StatusEffects;
using Planet.View.Shared.StatusEffectItem;
using UnityEngine;

namespace Planet.Controller.Game.HUD.StatusEffects
{
    public interface IStatusEffectsController : IWidgetController
    {
        IStatusEffectItem AnchorItem { get; }
        
        void SetParent(Transform parent);
        void UpdateStatusEffects(List<StatusEffect> statusEffectsList);
    }
}
