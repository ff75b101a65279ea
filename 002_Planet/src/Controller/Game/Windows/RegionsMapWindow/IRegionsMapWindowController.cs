/*
 * View controller contract shown with a list of pMapRegion and a home button flag. Closed reports
 * a WindowButtonType with a pMapRegion, and ClosedRegionClicked reports a pMapRegion.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.RegionsMapWindow
{
    public interface IRegionsMapWindowController : IViewController
    {
        event Action<WindowButtonType, pMapRegion> Closed;
        event Action<pMapRegion> ClosedRegionClicked;

        void Show(List<pMapRegion> pMapRegions, bool showHomeButton);
    }
}
