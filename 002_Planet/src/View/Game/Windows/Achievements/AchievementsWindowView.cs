/*
 * Runs the achievements screen, with a column of group buttons on the left and a scrolling list of
 * achievements on the right. UpdateData stacks the group items from the top, subscribes to their
 * clicks and finds the item whose name matches groupName. Through the delayed launcher it then
 * lays out the achievement rows and selects that group. Clicking a group selects it and raises
 * Clicked with the group's name, and clicking a row raises ItemClicked. The vertical scroll value
 * is saved on Close and put back by the next UpdateAchievements, so reopening keeps the list
 * position.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Controller;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared.ListItem;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using protocol;

namespace Planet.View.Game.Windows.Achievements
{
    public class AchievementsWindowView : OffsettableView, IAchievementsWindowView
    {
        [Specify("Groups/Panel")]
        private UIScrollView _achievementScrollView;

        [Specify("BackButton")]
        private UIButtonAdv _backButton;

        [Specify("Background")]
        private UISprite _background;

        [Specify("Groups")]
        private UISprite _groups;

        [Specify("GroupsButtons/Background")]
        private UISprite _groupsBackground;

        [Specify("GroupsButtons/Background/Table")]
        private UIScrollView _groupScrollView;

        [Specify("Title/Label")]
        private UILabel _label;

        [Specify("Groups/Panel")]
        private UIPanel _panel;

        [Specify("Background")]
        private UIWidget _widget;

        /// <summary>
        /// Wrappers around the two scroll views' objects, exposed as the parents for achievement
        /// rows and group items.
        /// </summary>
        private readonly UnityTransform _achievementsContainer;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly UnityTransform _groupContainer;

        /// <summary>
        /// Holds the single selected group. Close clears it, so the first selection after reopening
        /// does not deselect an item from the earlier session.
        /// </summary>
        private IAchievementGroupListItem _activeAchievementGroupItem;
        /// <summary>
        /// Holds the scrollbar value saved by Close; it starts at 0.
        /// </summary>
        private float _scrollValue;

        public AchievementsWindowView(
            [Resource("Prefabs/View/Game/Achievement/AchievementsWindow", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
            ILocalizationService localizationService,
            IUIRootInheritor rootInheritor,
            IDelayedStartLauncher delayedStartLauncher)
            : base(obj, localizationService)
        {
            _delayedStartLauncher = delayedStartLauncher;
            _background.SetAnchor(rootInheritor.Transform);

            // The back button closes the window the same way as the escape key.
            _backButton.Clicked += OnEscapePressed;

            _groupContainer = new UnityTransform(_groupScrollView.gameObject);
            _achievementsContainer = new UnityTransform(_achievementScrollView.gameObject);
        }




        public event Action<string> Clicked;
        public event Action<IAchievementListItem> ItemClicked;

        public UIScrollView AchievementScrollView => _achievementScrollView;


        public ITransform AchievementsParent => _achievementsContainer;

        public ITransform GroupItemsParent => _groupContainer;

        public UIScrollView ScrollView => _groupScrollView;

        public void SelectGroup(IAchievementGroupListItem achievementGroup)
        {
            _activeAchievementGroupItem?.Deselect();
            _activeAchievementGroupItem = achievementGroup;
            // A null argument is stored and then dereferenced, which throws. UpdateData passes
            // null when no group name matched.
            _activeAchievementGroupItem.Select();
        }

        public void UpdateAchievements(List<IAchievementListItem> achievementList)
        {
            IAchievementListItem prevItem = null;
            foreach (var achievement in achievementList)
            {
                achievement.SetParentTransform(_achievementsContainer.Transform.gameObject);
                // Rows are 10 units narrower than the clipping panel; a 500-wide panel gives
                // 490-wide rows.
                achievement.Widget.width = (int)(_panel.width - 10f);
                achievement.Clicked += AchievementListItemOnClicked;
                if (prevItem != null)
                    achievement.SetAfter(SetAfterDirection.Bottom, prevItem, prevItem.Widget.height + 3);
                // Every row is centred at half the groups sprite's width.
                achievement.Widget.SetLocalPositionX(_groups.width / 2f);
                prevItem = achievement;
            }
            // The scroll view is reset only after all rows are placed, so its bounds match the new
            // layout; the saved scroll value is applied after the reset so the reset does not undo
            // it.
            _achievementScrollView.ResetPosition();
            _achievementScrollView.verticalScrollBar.value = _scrollValue;
        }

        public void UpdateData(List<IAchievementGroupListItem> groupList, string groupName, List<IAchievementListItem> achievementList)
        {
            IAchievementGroupListItem prevItem = null;
            IAchievementGroupListItem openGroupItem = null;
            foreach (var @group in groupList)
            {
                // Groups are matched by the name held in their Couple value; if several match, the
                // last one wins.
                if (@group.GetValue<Couple<string, pTaskState>>().First.Equals(groupName))
                    openGroupItem = @group;
                @group.Widget.width = _groupsBackground.width - 20;
                @group.Clicked += GroupItemOnClicked;
                if (prevItem == null)
                {
                    // The first item's centre sits half its height below zero, so its top edge
                    // lines up with the container's origin; a height of 60 gives y = -30.
                    @group.SetLocalPositionY(-@group.Height * 0.5f);
                }
                else
                {
                    // Groups are stacked with no gap, unlike the 3-unit gap between achievement
                    // rows.
                    @group.SetAfter(SetAfterDirection.Bottom, prevItem, prevItem.Widget.height);
                }
                // Each item's right edge is placed at the background's width; a background 300
                // wide and an item 280 wide give x = 160.
                @group.Widget.SetLocalPositionX(_groupsBackground.width - @group.Width / 2);
                prevItem = @group;
            }

            // The rows are laid out before the group is selected. Both steps run through the
            // delayed launcher with 250 and the two flags given, not straight away.
            _delayedStartLauncher.PerformAction(() =>
           {
               UpdateAchievements(achievementList);
               SelectGroup(openGroupItem);
           }, 250, true, false);
        }

        public void UpdateLabel(int achievementProgressCompletedAchievements, int achievementProgressAchievementsCount, int achievementProgressGatherCoins)
        {
            // The format arguments are, in order, the completed count, the total count and the
            // coins gathered.
            _label.text = string.Format(LangResources.Achievements.AchievementsInfo, achievementProgressCompletedAchievements, achievementProgressAchievementsCount, achievementProgressGatherCoins);
        }

        public override void Close()
        {
            _activeAchievementGroupItem = null;
            // The scroll value is read before base.Close runs.
            _scrollValue = _achievementScrollView.verticalScrollBar.value;
            base.Close();
        }


        private void AchievementListItemOnClicked(IListItem item)
        {
            // Only UpdateAchievements subscribes this handler, so every sender here is an
            // achievement row.
            ItemClicked?.Invoke((IAchievementListItem)item);
        }

        private void GroupItemOnClicked(IListItem item)
        {
            var group = (IAchievementGroupListItem)item;
            SelectGroup(group);
            // The group is selected before Clicked is raised, and the name passed is the First
            // part of the item's Couple.
            Clicked?.Invoke(group.GetValue<Couple<string, pTaskState>>().First);
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return new List<OriginalAnchor>
            {
                new OriginalAnchor(_background, true)
            };
        }
    }
}
