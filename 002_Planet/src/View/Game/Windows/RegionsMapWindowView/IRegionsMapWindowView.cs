/*
 * View contract filled by Initialize with regions and a home-button flag. It reports
 * closed-region, teleport and home clicks as events.
 */
using System;
using System.Collections.Generic;
using protocol;

namespace Planet.View.Game.Windows.RegionsMapWindowView
{
    public interface IRegionsMapWindowView : IOffsettableView
    {
        event Action<pMapRegion> ClosedRegionClicked;
        event Action HomeButtonClicked;
        event Action<pMapRegion> TeleportToRegionClicked;

        void Initialize(List<pMapRegion> pMapRegions, bool showHomeButton);
    }
}
