/*
 * Adds a position bar click to the position info controller: each click is logged as an analytics
 * event and then passed on through PositionBarClick. SetMapSupportedState forwards to the creative
 * view, and Release drops every PositionBarClick subscriber before the base release.
 */
using System;
using System.Collections.Generic;
using Planet.View.Game.HUD.Position;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.PositionInfo
{
    internal class CreativePositionInfoController : PositionInfoController, ICreativePositionInfoController
    {
        private readonly ICreativePositionInfoView _view;

        public CreativePositionInfoController(ICreativePositionInfoView view) : base(view)
        {
            _view = view;
            view.PositionBarClicked += OnPositionBarClick;
        }

        public event Action PositionBarClick;

        public void SetMapSupportedState(bool isSupported)
        {
            _view.SetMapSupportedState(isSupported);
        }

        public override IList<IReleasable> Release()
        {
            PositionBarClick = null;

            return base.Release();
        }

        private void OnPositionBarClick()
        {
            const string viewName = "PositionInfoView";
            var parameters = new Dictionary<string, string>
            {
                { "click", "PositionBar" }
            };
            AnalyticsWrapper.LogEventWithParameters(viewName, parameters);

            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot lead to invoking null.
            var handler = PositionBarClick;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
