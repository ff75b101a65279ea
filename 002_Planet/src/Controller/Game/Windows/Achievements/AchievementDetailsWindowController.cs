/*
 * Drives a dialog window that shows one achievement. Show hands the achievement and its details
 * type to the view and only then asks the base dialog controller to display it. Release adds the
 * view to the list the base controller returns, so the view is released along with the base
 * controller's own items.
 */
using System.Collections.Generic;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums.View;
using Planet.Model.Achievement;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.Windows.Achievements;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.Achievements
{
    public class AchievementDetailsWindowController : DialogWindowController, IAchievementDetailsWindowController
    {
        private readonly IAchievementDetailsWindowView _view;

        public AchievementDetailsWindowController(
            IViewStack viewStack,
            IModalViewStack modalViewStack,
            IAdsToolsController adsToolsController,
            IAchievementDetailsWindowView view)
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            this._view = view;
        }

        public void Show(IAchievement achievement, AchievementDetailsType type)
        {
            // The parameters are set before ShowView, so the view already holds the achievement
            // when it appears.
            this._view.SetParameters(achievement, type);
            this.ShowView();
        }

        public override IList<IReleasable> Release()
        {
            var toRelease = base.Release();
            toRelease.Add(_view);

            return toRelease;
        }
    }
}
