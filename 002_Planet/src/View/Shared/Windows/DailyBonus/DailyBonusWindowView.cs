/*
 * A modal daily-bonus window. It lays bonus items out in a horizontal scroll view, marks the item
 * matching the account's progress as current and shades the items after it. It then centres the
 * scroll and shows the time left until the next bonus as hours, minutes and seconds. In
 * alternative-design mode the constructor removes decorative children and re-anchors the time
 * labels.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.SpinnerView;
using Planet.View.UIRootInheritor;
using protocol;
using Zenjector.Impl;
using Zenjector.Interface;
using UnityEngine;
using Zenjector.Module;
using Component = UnityEngine.Component;
using Zenjector;

namespace Planet.View.Shared.Windows.DailyBonus
{
    internal class DailyBonusWindowView : ModalView, IDailyBonusWindowView
    {
        [Specify("ListBackground/Spinner")]
        private readonly ISpinner _spinner;

        [Specify("TimeLeftLabel")]
        private readonly UILabel _timeLeft;

        [Specify("TimeLeftLabel2")]
        private readonly UILabel _timeLeft2;

        [Specify("ListBackground/Items")]
        private readonly UIScrollView _uiScrollView;

        public DailyBonusWindowView([Resource("Prefabs/View/Shared/Windows/DailyBonus/DailyBonusWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor inheritor,
            ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            // The scroll view's object is exposed so items can be parented into it.
            ItemsTransform = new UnityTransform(_uiScrollView.gameObject);

            ChangeInterfaceDesign();
        }

        private void ChangeInterfaceDesign()
        {
            if (false == Constants.IsAlternativeDesign)
            {
                return;
            }
            var windowTransform = Obj.Transform.Transform;

            // Find returns null for a missing child, which would throw here. Destroy takes effect
            // at the end of the frame.
            UnityEngine.Object.Destroy(windowTransform.Find("Gift").gameObject);
            UnityEngine.Object.Destroy(windowTransform.Find("Dots").gameObject);

            var background = windowTransform.Find("Background").GetComponent<UISprite>();
            background.spriteName = "BlackWithFrame";
            // Both side anchors of the label now target the background, with the right one at its
            // far edge, so the centred text spans the background.
            _timeLeft.rightAnchor.relative = 1;
            _timeLeft.rightAnchor.target = _timeLeft.leftAnchor.target = background.cachedTransform;
            _timeLeft.alignment = NGUIText.Alignment.Center;
            var timeLeft = windowTransform.Find("TimeLeft").GetComponent<UISprite>();
            // The anchors are removed so that setting X to 0 is not overridden, which centres the
            // sprite in its parent.
            timeLeft.RemoveAnchors();
            timeLeft.SetLocalPositionX(0);

        }

        public ITransform ItemsTransform { get; private set; }

        public ISpinner Spinner { get { return _spinner; } }

        public void Update(List<IDailyBonusItem> list, DateTime accountBonusTime, int accountRegularBonusProgress)
        {
            IDailyBonusItem prevItem = null;
            var selectedItem = default(IDailyBonusItem);
            bool shade = false;

            for (var i = 0; i < list.Count; i++)
            {
                var item = list[i];
                // Shade is applied before the current check, so the current item and earlier ones
                // are unshaded and every later item is shaded.
                item.Shade(shade);

                if (prevItem != null)
                {
                    // Each item is set to the right of the previous one, with an offset of the
                    // previous width minus 5.
                    item.SetAfter(SetAfterDirection.Right, prevItem, (int)prevItem.Widget.width - 5);
                }

                // The current index is the progress clamped to the last index. For example, with 7
                // items, progress 10 gives index 6 and progress 2 gives 2. A negative progress
                // matches no item, so nothing is current or shaded.
                if (i == UnityEngine.MathU.Min(accountRegularBonusProgress, list.Count - 1))
                {
                    item.SetCurrent();
                    selectedItem = item;
                    shade = true;
                }
                prevItem = item;
                // X comes from the placement above; Y is fixed at -7.
                item.SetLocalPosition(((ITestableComponent)item).GetLocalPosition().x, -7);
                // Earlier items get larger increments, so they draw above later ones. With 7
                // items, the first gets +7 and the last +1.
                item.Widget.depth += list.Count - i;
            }

            if (prevItem != null)
            {
                prevItem.SetLastBonus();
            }

            // The scroll is reset before centring, so centring starts from the default position.
            _uiScrollView.RestrictWithinBounds(false);
            _uiScrollView.ResetPosition();
            //  move to correct place
            if (list.Count >= 5)
            {
                // Only lists of five or more are scrolled. Progress 0–2 centres the third item, a
                // middle progress centres the selected item, and otherwise the third from last is
                // centred. For example, 10 items with progress 8 fail 8 < 7 and centre list[7].
                if (accountRegularBonusProgress < 3)
                {
                    _uiScrollView.Center(list[2].Widget);
                }
                else if (selectedItem != null && accountRegularBonusProgress < list.Count - 3)
                {
                    _uiScrollView.Center(selectedItem.Widget);
                }
                else
                {
                    _uiScrollView.Center(list[list.Count - 3].Widget);
                }
            }
        }

        public void UpdateData(List<pShopItem> bonusItems, DateTime accountBonusTime, int accountRegularBonusProgress)
        {
            // Nothing is written once the bonus time has passed, so the previous text stays.
            // TimeSpan.Hours runs 0–23 and drops whole days.
            var timeSpan = accountBonusTime - DateTime.Now;

            if (accountBonusTime >= DateTime.Now)
            {
                _timeLeft2.text =
                    String.Format("{0:00}{1} : {2:00}{3} : {4:00}{5}",
                        timeSpan.Hours, LangResources.Common.ShortHour,
                        timeSpan.Minutes, LangResources.Common.ShortMinute,
                        timeSpan.Seconds, LangResources.Common.ShortSecond);
            }
        }

        public override void Show()
        {
            base.Show();

            // The title is set after the base Show.
            SetParameters(LangResources.Messages.RegularBonus, null);
        }

        protected override void UpdateLocalization()
        {
            // This label holds a fixed localized caption; the countdown goes in _timeLeft2.
            _timeLeft.text = LangResources.Messages.Time;
        }
    }
}
