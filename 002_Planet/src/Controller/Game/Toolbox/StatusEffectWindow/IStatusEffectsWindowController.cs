/*
 * Toolbox window contract that receives the whole StatusEffect list, with the same signature as
 * IStatusEffectsController.UpdateStatusEffects.
 */
using System.Collections.Generic;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Model.StatusEffects;

namespace Planet.Controller.Game.Toolbox.StatusEffectWindow
{
    public interface IStatusEffectsWindowController : IToolboxWindowController
    {
        void UpdateStatusEffects(List<StatusEffect> statusEffectsList);
    }
}
