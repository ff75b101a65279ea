/*
 * Pooled region entry built under a parent inside a scroll view from a name, text and region data.
 * It is flagged when it is the current template and raises its region on click.
 */
using System;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;
using protocol;

namespace Planet.View.Shared.MapRegionItem
{
    public interface IMapRegionItem : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<pMapRegion> Clicked;

        void Initialize(ITransform parent, string name, string text, pMapRegion pMapRegion, UIScrollView uiScrollView,
            bool isCurrentTemplate);
    }
}
