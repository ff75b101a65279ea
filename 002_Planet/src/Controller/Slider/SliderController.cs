/*
 * Base for tip carousels. The constructor collects every tip, as a game type and index, for the
 * modes the configuration enables. Initialize narrows the list to the chosen game types. SetSlide
 * steps forward or back with wrap-around, using the 1-based LastShownSlide. Sprite clicks advance,
 * and button clicks step in the given direction. Close resets the selection to all allowed types.
 * SetSlide indexes _selectedTips and reads _selectedGameTypes, which are only set by Initialize,
 * so Initialize must run first.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Service.Configuration;
using Planet.Tools;
using Planet.View;
using UnityEngine;
using SliderWidget = Planet.View.ProgressBar.ISliderView;

namespace Planet.Controller.Slider
{
    internal abstract class SliderController : OffsettableViewController
    {
        /// <summary>
        /// 1-based position of the tip on screen, where 0 means none yet. It is virtual so
        /// subclasses can change how it is stored.
        /// </summary>
        protected virtual int LastShownSlide { get; set; }

        /// <summary>
        /// Holds the count of all tips after construction, then the selected count after each
        /// Initialize.
        /// </summary>
        protected int TipsCount { get; private set; }

        private readonly List<KeyValuePair<GlobalGameType, int>> _allTips = new List<KeyValuePair<GlobalGameType, int>>();
        /// <summary>
        /// Trimmed in the constructor to the modes present in the configuration.
        /// </summary>
        protected List<GlobalGameType> AllowedGameTypes = new List<GlobalGameType>
        {
            GlobalGameType.CreativeRenewable,
            GlobalGameType.CreativeRentable,
            GlobalGameType.Survival
        };
        private readonly SliderWidget _view;
        private List<GlobalGameType> _selectedGameTypes;
        private List<KeyValuePair<GlobalGameType, int>> _selectedTips;

        protected SliderController(IViewStack viewStack, IAdsToolsController adsToolsController, SliderWidget view,
            IConfigurationService configurationService) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _view.SpriteClicked += ViewOnSpriteClicked;
            _view.ButtonClicked += ViewOnButtonClicked;
            AllowedGameTypes.RemoveAll(t => !configurationService.Configuration.HasMode(t));
            foreach (GlobalGameType gameType in AllowedGameTypes)
            {
                // Probes keys such as "Survival_3" in the "Tips" table for indices 1 to 30. Gaps
                // are skipped rather than ending the scan, so tips 1, 2 and 4 give three entries.
                for (int i = 1; i <= 30; ++i)
                {
                    if (LanguageWrapper.Exist(string.Format("{0}_{1}", gameType, i), "Tips"))
                    {
                        _allTips.Add(new KeyValuePair<GlobalGameType, int>(gameType, i));
                    }
                }
            }
            TipsCount = _allTips.Count;
        }

        protected void ViewOnButtonClicked(bool next)
        {
            SetSlide(next);
        }

        private void ViewOnSpriteClicked()
        {
            SetSlide(true);
        }

        public override void Close(bool forcibly = false)
        {
            // Resets to all allowed types before closing, so the next show starts from the full
            // set unless a subclass narrows it.
            Initialize(AllowedGameTypes);
            base.Close(forcibly);
        }

        protected virtual void Initialize(List<GlobalGameType> gameTypes)
        {
            _selectedGameTypes = gameTypes;
            // Keeps _allTips order: grouped by game type in AllowedGameTypes order, with indices
            // ascending.
            _selectedTips = _allTips.Where(t => gameTypes.ToList().Contains(t.Key)).ToList();
            TipsCount = _selectedTips.Count;
        }

        protected virtual void SetSlide(bool next)
        {
            if (TipsCount > 0)
            {
                int latShowSlide = LastShownSlide;
                if (next)
                {
                    latShowSlide += 1;
                }
                else
                {
                    latShowSlide -= 1;
                }

                // Wraps at both ends. With 5 tips, going next from 5 gives 6, then 1. Going back
                // from 1 gives 0, then 5. The first next from 0 gives 1.
                if (latShowSlide <= 0)
                {
                    latShowSlide = TipsCount;
                }
                else if (latShowSlide > TipsCount)
                {
                    latShowSlide = 1;
                }
                latShowSlide = Mathf.Max(1, latShowSlide); //zero tips fix
                LastShownSlide = latShowSlide;

                // Converts the 1-based slide number into a list index.
                KeyValuePair<GlobalGameType, int> tip = _selectedTips[latShowSlide - 1];
                _view.SetNextTip(tip.Value, tip.Key);
            }
            else
            {
                // With no tips, a warning is logged only when more than one game type is selected;
                // the background is shown in either case.
                if (_selectedGameTypes.Count > 1)
                    SLogger.LogWarning(SLogger.LogComponents.GUI, () => "SetSlide invoked with gameType.Count > 1 and has SlidesCount == 0");
                _view.ShowBackground();
            }
        }
    }
}
