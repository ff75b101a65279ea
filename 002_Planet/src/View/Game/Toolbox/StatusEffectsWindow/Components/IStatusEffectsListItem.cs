using Planet.View.Shared.StatusEffectItem;

namespace Planet.View.Game.Toolbox.StatusEffectsWindow.Components
{
    /// <summary>
    /// Row of the status effects window with the effect's name and time left.
    /// </summary>
    public interface IStatusEffectsListItem : IStatusEffectItemBase
    {
    }
}
