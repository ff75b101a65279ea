/*
 * Shows a map window that lists the map's spawn zones as drop-down items and picks which zone is
 * selected first. It reports how the window closed through a Closed event that holds only one
 * handler at a time. Show strips the coordinate offset and rebuilds the drop-down items. It then
 * shows the view, chooses a zone (a forced zone first, then one matching the locale, then the
 * first zone) and initializes the view. With no spawn zones it logs an error and closes with a
 * Negative result instead. Teleport and home clicks close through the base class and raise Closed
 * with Positive plus coordinates or with Neutral, and modal windows on top switch finger gestures
 * off while they are open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.Service.Tools;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.Windows.MapViewWindow;
using Planet.View.Shared.DropDown.DropDownItem;
using protocol;

namespace Planet.Controller.Game.Windows.MapWindow
{
    public class MapWindowController : OffsettableViewController, IMapWindowController
    {
        #region Events
        /// <summary>
        /// Adding a handler drops any earlier one, so only the most recent subscriber is notified.
        /// </summary>
        public event Action<WindowButtonType, Vector2i?> Closed
        {
            add
            {
                _closed = null;
                _closed += value;
            }
            remove { _closed -= value; }
        }
        #endregion
        private readonly IPoolableFactory<ISpawnZoneDropDownItem> _dropDownItemFactory;
        private readonly IMap _map;
        private readonly IToolsService _toolsService;
        private readonly IMapWindowView _view;
        private Action<WindowButtonType, Vector2i?> _closed;

        public MapWindowController(IMapWindowView view, IViewStack viewStack, IAdsToolsController adsToolsController, IPoolableFactory<ISpawnZoneDropDownItem> dropDownItemFactory, IToolsService toolsService, IMap map) : base(viewStack, adsToolsController, view)
        {
            _map = map;
            _dropDownItemFactory = dropDownItemFactory;
            _toolsService = toolsService;
            _view = view;
            _view.TeleportButtonClick += ViewOnTeleportButtonClick;
            _view.HomeButtonClick += ViewOnHomeButtonClick;
        }

        public void Show(Vector2i position, string teleportButtonText, MapType mapType)
        {
            // The view receives the position with the offset removed, not the offset position the
            // caller passed in.
            position = _toolsService.CoordinatesOffsetService.RemoveOffset(position);
            var spawnZonesDropDownItems = new List<IDropDownItem<pSpawnZone>>(_map.SpawnZones.Count);
            // Items from any earlier Show are handed back via PutAll before new ones are created
            // for this zone list.
            _dropDownItemFactory.PutAll();
            pSpawnZone spawnZone = null;

            foreach (var mapSpawnZone in _map.SpawnZones)
            {
                // If several zones are forced, the last one in the list wins, because each later
                // match overwrites the earlier one.
                if (mapSpawnZone.is_forced)
                {
                    spawnZone = mapSpawnZone;
                }

                var dropDownItem = _dropDownItemFactory.Create();
                // Only the first language entry of each zone decides its prefix, so each zone must
                // have at least one language.
                var countryPrefix = Tools.Tools.GetCountryPrefix(mapSpawnZone.language[0]);

                dropDownItem.Initialize(_view.DropDownTransform, mapSpawnZone, mapSpawnZone.name, countryPrefix);
                spawnZonesDropDownItems.Add(dropDownItem);
            }

            // The view is shown before a zone is chosen; when there are no zones it is shown and
            // then closed again at once.
            ShowView();

            if (spawnZone == null)
            {
                // Second choice: the first zone whose language list contains the current locale
                // prefix.
                spawnZone = _map.SpawnZones.FirstOrDefault(p => p.language.Contains(Tools.Tools.LocalePrefix));

                if (spawnZone == null)
                {
                    if (_map.SpawnZones.Count > 0)
                    {
                        spawnZone = _map.SpawnZones[0];
                    }
                    else
                    {
                        SLogger.LogError(SLogger.LogComponents.GUI, $"There is no elements in SetupProtocolSettings.SpawnZones collection! For {mapType}! Closing MapWindow");

                        // Closing non-forcibly raises Closed with the default Negative result and
                        // a null position.
                        Close(false);
                        return;
                    }
                }
            }

            _view.Initialize(position, teleportButtonText, mapType, spawnZonesDropDownItems, spawnZone);
        }

        public override void Close(bool forcibly = false)
        {
            base.Close(forcibly);

            // A forced close is silent, and only ordinary closes notify the subscriber.
            if (forcibly == false)
            {
                OnClosed();
            }
        }

        private void ViewOnHomeButtonClick()
        {
            // Calls the base Close directly so the overridden Close does not also raise a Negative
            // result; the subscriber gets exactly one Neutral notification.
            base.Close(false);
            OnClosed(WindowButtonType.Neutral);
        }

        private void ViewOnTeleportButtonClick(Vector2i? coords)
        {
            // The coordinates from the view are passed on as they are, including null.
            base.Close(false);
            OnClosed(WindowButtonType.Positive, coords);
        }

        public override void OnModalWindowClosed()
        {
            // Restores gesture handling once the modal window above this one is gone.
            _view.ProcessFingerGestures = true;
            base.OnModalWindowClosed();
        }

        public override void OnModalWindowShown()
        {
            // Stops map gestures while a modal window covers this one.
            _view.ProcessFingerGestures = false;
            base.OnModalWindowShown();
        }

        protected override void OnEscapePressed()
        {
            Close(false);
        }

        /// <summary>
        /// Defaults give the Negative result with no position, which is what Close and Escape
        /// report.
        /// </summary>
        private void OnClosed(WindowButtonType buttonType = WindowButtonType.Negative, Vector2i? position = null)
        {
            _closed?.Invoke(buttonType, position);
        }
    }
}
