/*
 * Base for HUD widgets that report when their root UIWidget first changes. The first onChange
 * removes its own handler, records DeadArea as the widget's rectangle and raises Ready. Then, if
 * SetAnchorNull is still true, it removes the widget's anchor. SetAnchorNull starts true, and
 * subclasses can set it to false to keep the anchor.
 */
using System;
using Planet.Service.Localization;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Game.HUD
{
    internal abstract class WidgetView : View,
        IWidgetView
    {
        public event Action Ready;

        public Rect DeadArea
        {
            get; protected set;
        }


        [Specify]
        private UIWidget _widget;

        public UIWidget Widget
        {
            get { return _widget; }
        }

        protected bool DropWidgetsAnchor
        {
            get { return _dropWidgetsAnchor; }
            set { _dropWidgetsAnchor = value; }
        }

        protected bool SetAnchorNull { get; set; }

        private bool _dropWidgetsAnchor = true;


        protected WidgetView(TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
            SetAnchorNull = true;
            _widget.onChange += WidgetOnChange;
        }


        public override System.Collections.Generic.IList<Zenjector.Interface.IReleasable> Release()
        {
            Ready = null;
            return base.Release();
        }

        public void SetAnchor(AnchorAdvanced anchor)
        {
            _widget.SetAnchorAdvanced(anchor);
        }

        public virtual void SetAnchor(UIWidget parent)
        {
            _widget.SetAnchor(parent.cachedTransform);
        }

        public virtual void SetScale(float scale)
        {
            this.SetLocalScale(scale);
        }

        protected virtual void OnReady()
        {
            var handler = Ready;
            if (handler != null) handler();
        }

        protected virtual void WidgetOnChange()
        {
            // Unsubscribing first makes this run only once, even if Ready handlers change the
            // widget again.
            _widget.onChange -= WidgetOnChange;
            DeadArea = _widget.GetWidgetRect(1f);
            OnReady();
            if (SetAnchorNull)
            {
                // The anchor is cleared only after Ready has fired, so handlers still see the
                // anchored layout and DeadArea.
                _widget.SetAnchor((Transform) null);
            }
        }
    }
}
