/*
 * Controls the achievements window, which keeps a model of achievement groups keyed by group name.
 * UpdateData stores that model and refreshes the progress label, and it must be called before
 * Show, because Show builds the group tabs and the list for the selected group from it. Clicking a
 * group rebuilds only the achievement list. Clicking an achievement opens the injected details
 * controller, and the button that closes that dialog decides whether this window closes, reopens
 * or reports itself closed. Pooled list items are put back before each rebuild.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Achievement;
using Planet.Service.Achievement;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.Windows.Achievements;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Windows.Achievements
{
    public class AchievementsWindowController : OffsettableViewController, IAchievementsWindowController
    {
        [NotNull] private readonly IAchievementsWindowView _view;
        [NotNull] private readonly IPoolableFactory<IAchievementGroupListItem> _groupItemFactory;
        [NotNull] private readonly IPoolableFactory<IAchievementListItem> _achievementItemFactory;
        [NotNull] private readonly IAchievementDetailsWindowController _achievementDetailsWindowController;

        /// <summary>
        /// Maps group names to group info in key order, and index 0 is the fallback group. This is
        /// null until UpdateData runs and again after Release.
        /// </summary>
        private IndexedDictionary<string, AchievementExtendInfo> _achievementsModel;
        /// <summary>
        /// Keeps the last clicked group across Show calls. When it is null, Show falls back to the
        /// first key.
        /// </summary>
        private string _selectedGroupName;

        public AchievementsWindowController(
            IViewStack viewStack,
            IAdsToolsController adsToolsController,
            [NotNull] IAchievementsWindowView view,
            [NotNull] IPoolableFactory<IAchievementGroupListItem> groupItemFactory,
            [NotNull] IPoolableFactory<IAchievementListItem> achievementItemFactory,
            IAchievementDetailsWindowController achievementDetailsWindowController) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _view.Clicked += ViewOnClicked;
            _view.ItemClicked += ViewOnItemClicked;
            
            _groupItemFactory = groupItemFactory;
            _achievementItemFactory = achievementItemFactory;
            _achievementDetailsWindowController = achievementDetailsWindowController;
        }

        public void Show()
        {
            // Show needs UpdateData first. Without a model, the window is closed without forcing
            // and an ArgumentException is thrown.
            if (_achievementsModel == null)
            {
                Close(false);
                throw new ArgumentException(nameof(_achievementsModel));
            }

            ShowView(false);

            var groupsItemList = CreateAchievementGroupListItems();

            // For example, with keys "Build" and "Explore" and no group clicked yet, "Build" is
            // selected.
            var selectedGroupName = _selectedGroupName ?? _achievementsModel.Keys[0];

            _view.UpdateData(groupsItemList, selectedGroupName, CreateAchievementListItems(selectedGroupName));
        }

        /// <summary>
        /// This is an entry point separate from the item click. Its close handler shows this window
        /// again on Positive and reports it closed on Negative or Neutral.
        /// </summary>
        public void ShowDetails(IAchievement achievement, AchievementDetailsType type)
        {
            // The handler unsubscribes itself, so each ShowDetails call adds one subscription that
            // lasts for one close.
            _achievementDetailsWindowController.Closed += AchievementDetailsWindowControllerOnClosedAfterShowFromTopNotification;
            _achievementDetailsWindowController.Show(achievement, type);
        }

        /// <summary>
        /// This only stores the model and updates the label. The lists are built later, by Show.
        /// </summary>
        public void UpdateData(IndexedDictionary<string, AchievementExtendInfo> achievements)
        {
            _achievementsModel = achievements;

            var achievementsProgress = CalculateAchievementsProgress();

            _view.UpdateLabel(achievementsProgress.CompletedAchievements, achievementsProgress.AchievementsCount, achievementsProgress.GatherCoins);
        }

        public override IList<IReleasable> Release()
        {
            // Clearing the model makes any later Show fail its null check until UpdateData is
            // called again.
            _achievementsModel = null;

            var toRelease = base.Release();
            toRelease.Add(_view);
            toRelease.Add(_achievementItemFactory);
            toRelease.Add(_groupItemFactory);

            return toRelease;
        }

        /// <summary>
        /// This is the close path for details opened from the list. Positive also closes this
        /// window, and any other button leaves it open.
        /// </summary>
        private void AchievementDetailsWindowControllerOnClosed(WindowButtonType obj)
        {
            _achievementDetailsWindowController.Closed -= AchievementDetailsWindowControllerOnClosed;

            if (obj == WindowButtonType.Positive)
                Close(false);
        }

        private void AchievementDetailsWindowControllerOnClosedAfterShowFromTopNotification(WindowButtonType obj)
        {
            _achievementDetailsWindowController.Closed -= AchievementDetailsWindowControllerOnClosedAfterShowFromTopNotification;

            switch (obj)
            {
                case WindowButtonType.Positive:
                    Show();
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    OnClosed();
                    break;
                default:
                    // Any button value other than the three handled above throws.
                    throw new ArgumentOutOfRangeException(nameof(obj), obj, null);
            }
        }

        private void ViewOnClicked(string groupName)
        {
            // The tabs are left as they are. Only the achievement list is rebuilt, and the choice
            // is remembered for the next Show.
            _selectedGroupName = groupName;
            _view.UpdateAchievements(CreateAchievementListItems(groupName));
        }

        private void ViewOnItemClicked(IAchievementListItem item)
        {
            _achievementDetailsWindowController.Closed += AchievementDetailsWindowControllerOnClosed;
            // The list item carries its IAchievement as its value, and that achievement is shown
            // with the Details type.
            _achievementDetailsWindowController.Show(item.GetValue<IAchievement>(), AchievementDetailsType.Details);
        }

        /// <summary>
        /// Walks every achievement in every group. Only DONE achievements add to the completed
        /// count and to the coins. For example, three achievements, two of them DONE with rewards
        /// 10 and 5, give a count of 3, completed 2 and coins 15.
        /// </summary>
        private AchievementsProgress CalculateAchievementsProgress()
        {
            var achievementsCount = 0;
            var completedAchievementsCount = 0;
            var gatherCoins = 0;

            foreach (var group in _achievementsModel.Values)
            {
                foreach (var achievement in group.Achievements)
                {
                    completedAchievementsCount += achievement.State == pTaskState.DONE ? 1 : 0;
                    gatherCoins += achievement.State == pTaskState.DONE ? achievement.CoinsReward : 0;
                    achievementsCount++;
                }
            }

            return new AchievementsProgress(achievementsCount, completedAchievementsCount, gatherCoins);
        }

        private List<IAchievementGroupListItem> CreateAchievementGroupListItems()
        {
            var groupItemList = new List<IAchievementGroupListItem>();

            // All group items go back to the pool first, so each rebuild starts from an empty set.
            _groupItemFactory.PutAll();

            foreach (var pair in _achievementsModel)
            {
                // A group with no achievements gets no tab, but it stays in the model.
                if (pair.Value.Achievements.Count == 0)
                    continue;

                var listItem = _groupItemFactory.Create();
                // The title is the localized text for the key in camel case with "Group" appended,
                // looked up in the Achievements table. The same text fills both label arguments.
                var configGroupName = LanguageWrapper.Get($"{pair.Key.ToCamelCase()}Group", "Achievements");
                // The group's Locked field is a task state. DONE sets the flag, and the key
                // travels with its raw state as the item value.
                var isLockedFirst = pair.Value.Locked == pTaskState.DONE;
                
                listItem.Initialize(
                    _view.GroupItemsParent,
                    configGroupName,
                    configGroupName,
                    isLockedFirst,
                    new Couple<string, pTaskState>(pair.Key, pair.Value.Locked),
                    FontType.NGUI, _view.ScrollView);

                groupItemList.Add(listItem);
            }

            return groupItemList;
        }

        private List<IAchievementListItem> CreateAchievementListItems(string groupName)
        {
            // Achievement items are pooled separately from group items, so switching groups
            // recycles only these.
            _achievementItemFactory.PutAll();

            // The group name comes from a click or from the remembered selection and is looked up
            // directly in the model.
            var achievementsGroup = _achievementsModel[groupName];
            var listItems = new List<IAchievementListItem>();

            foreach (var achievement in achievementsGroup.Achievements)
            {
                var listItem = _achievementItemFactory.Create();

                listItem.Initialize(
                    _view.AchievementsParent,
                    LanguageWrapper.Get(achievement.Id, "Achievements"),
                    LanguageWrapper.Get(achievement.Id, "Achievements"),
                    achievement,
                    FontType.NGUI, _view.AchievementScrollView);

                listItems.Add(listItem);
            }

            return listItems;
        }
    }
}
