/*
 * Contract for a map window view. The caller fills it through Initialize with a start position,
 * teleport button text, map type, spawn-zone choices and the selected zone, and then listens for
 * home and teleport clicks. It also exposes the last correct coordinates.
 */
using System;
using Planet.Enums;
using Planet.Tools.Map;
using Planet.View.Shared.DropDown.DropDownItem;
using protocol;
using Zenjector.Interface;
using System.Collections.Generic;

namespace Planet.View.Game.Windows.MapViewWindow
{
    public interface IMapWindowView : IOffsettableView
    {
        event Action HomeButtonClick;
        /// <summary>
        /// The argument is nullable, so a teleport click can arrive with no position at all.
        /// </summary>
        event Action<Vector2i?> TeleportButtonClick;

        ITransform DropDownTransform { get; }
        Vector3i LastCorrectCoordinates { get; }
        bool ProcessFingerGestures { get; set; }

        void Initialize(Vector2i position, string teleportButtonText, MapType mapType, List<IDropDownItem<pSpawnZone>> list, pSpawnZone selectedSpawnZone);

        void SetLastMapPosition(Vector3i lastMapPosition);
    }
}
