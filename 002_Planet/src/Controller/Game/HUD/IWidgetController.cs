/*
 * Base contract for anchored HUD widgets. It adds to IViewController a Ready event, a DeadArea
 * rectangle, the underlying UIWidget and a float scale.
 */
using System;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD
{
    public interface IWidgetController : IViewController
    {
        event Action Ready;
        
        Rect DeadArea { get; }
        UIWidget Widget { get; }

        /// <summary>
        /// Overloaded: the widget can be anchored either by an AnchorAdvanced value or to a parent
        /// UIWidget.
        /// </summary>
        void SetAnchor(AnchorAdvanced anchorAdvanced);
        void SetAnchor(UIWidget parent);
        void SetScale(float scale);
    }
}
