/*
 * Base list-window model with string-object item pairs, value validation and a reset.
 */
using System.Collections.Generic;
using Planet.Tools;

namespace Planet.Model.View.Game.Windows.ListWindows
{
    public interface IListWindowViewModel
    {
        List<Couple<string, object>> Items { get; }
        bool IsValid(object value);
        void Reset();
    }
}
