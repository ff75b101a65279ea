/*
 * Pooled, runtime-created map template entry with a name and a widget. Initialize binds a
 * pMapTemplate, Select toggles its mark, and Clicked reports a press.
 */
using System;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;
using protocol;

namespace Planet.View.OwnedRooms.List
{
    public interface ITemplateListItem : IPoolable, IRuntimeInstantiatedItem
    {
        event Action Clicked;

        string Name { get; }
        UIWidget Widget { get; }

        void Initialize(ITransform parent, pMapTemplate spriteName);

        void Select(bool value);
    }
}
