using System;
using System.Collections.Generic;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HUD;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD
{
    /// <summary>
    /// Base for HUD widget controllers: anchoring, scale, dead area and the Ready event are passed
    /// through to the widget view, which is handed back for release with the controller.
    /// </summary>
    public abstract class WidgetController : ViewController, IWidgetController
    {
        private readonly IWidgetView _widgetView;

        protected WidgetController(IWidgetView view)
            : base(view)
        {
            _widgetView = view;
        }

        public event Action Ready
        {
            add { _widgetView.Ready += value; }
            remove { _widgetView.Ready -= value; }
        }

        public Rect DeadArea => _widgetView.DeadArea;

        public UIWidget Widget => _widgetView.Widget;

        public override IList<IReleasable> Release()
        {
            var result = base.Release();
            result.Add(_widgetView);
            return result;
        }

        public virtual void SetAnchor(AnchorAdvanced anchorAdvanced)
        {
            _widgetView.SetAnchor(anchorAdvanced);
        }

        public virtual void SetAnchor(UIWidget parent)
        {
            _widgetView.SetAnchor(parent);
        }

        public virtual void SetScale(float scale)
        {
            _widgetView.SetScale(scale);
        }
    }
}
