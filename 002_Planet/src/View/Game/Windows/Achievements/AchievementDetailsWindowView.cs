/*
 * Fills a modal dialog that describes one achievement. The constructor places the tool icon under
 * the icon sprite, so an item icon can be drawn in place of the plain sprite. SetParameters picks
 * one of three looks for the icon: a lock for locked achievements, an item stack when the
 * achievement has an item, or otherwise a sprite named from the parent id and the id. It also
 * picks one of two text layouts. Details shows the achievement's name, description, coin reward
 * and a Play button. Every other type shows the generic title, the congratulation and message
 * labels only for Complete, and a button leading to all achievements.
 */
using System;
using System.Linq;
using protocol;
using Planet.Enums;
using Planet.Model.Achievement;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View.Shared.ToolButton;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.Windows.Achievements
{
    public class AchievementDetailsWindowView : DialogWindowView, IAchievementDetailsWindowView
    {
        private readonly IToolIcon _toolIcon;

        [Specify("SpriteBackground/Sprite/Count")]
        private UILabel _count;

        [Specify("DescriptionLabel")]
        private UILabel _descriptionLabel;

        [Specify("RewardMessage/Coins")]
        private UILabel _rewardCoins;

        [Specify("RewardMessage")]
        private UILabel _rewardMessage;

        [Specify("RewardMessage/RewardMessage2")]
        private UILabel _rewardMessage2;

        [Specify("SpriteBackground/Sprite")]
        private UISprite _sprite;

        [Specify("SpriteBackground")]
        private UISprite _spriteBackground;

        public IItemStackFactory ItemStackFactory { get; }

        [Specify("CongratulationsLabel")]
        private UILabel _congratulationsLabel;


        public AchievementDetailsWindowView(
            [Resource("Prefabs/View/Game/Achievement/AchievementDetailsWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
            IUIRootInheritor uiRoot,
            ILocalizationService localizationService,
            IItemStackFactory itemStackFactory,
            IToolIcon toolIcon)
            : base(obj, uiRoot, localizationService)
        {
            ItemStackFactory = itemStackFactory;
            _toolIcon = toolIcon;
            _toolIcon.SetParentTransform(new UnityTransform(_sprite.gameObject));

            // The icon is kept 4 units smaller than the sprite on each axis, so the frame stays
            // visible; a 64x64 sprite gives a 60x60 icon.
            _toolIcon.Scale = new UnityEngine.Vector2(_sprite.width - 4, _sprite.height - 4);
            _toolIcon.Enabled = true;
        }



        public void SetParameters(IAchievement achievement, AchievementDetailsType type)
        {
            WindowLabel.text = type == AchievementDetailsType.Details 
                ? LanguageWrapper.Get(achievement.Id, "Achievements")
                : LangResources.Achievements.AchievementsLabel;
            MessageLabel.text = string.Format(LangResources.Achievements.TaskStateUpdate, LanguageWrapper.Get(achievement.Id, "Achievements"));

            // The badge shows only when more than one unit of progress is needed and the
            // achievement is not locked; RequiredProgress 10 shows "10", while RequiredProgress 1
            // hides the badge.
            _count.gameObject.SetActive(achievement.RequiredProgress > 1 && achievement.State != pTaskState.LOCKED);
            if (_count.gameObject.activeSelf)
                _count.text = achievement.RequiredProgress.ToString();

            // The background is chosen even for locked achievements, so an unmapped task type
            // throws here before any state check.
            _spriteBackground.spriteName = GetSpriteNameByType(achievement.Type);
            if (achievement.State == pTaskState.LOCKED)
            {
                _toolIcon.Clear();
                _sprite.enabled = true;
                _sprite.spriteName = "LockFocus";
            }
            else
            {
                if (achievement.Item != null)
                {
                    // The stack always has a count of 1 and is built from the item's type,
                    // metadata and rgb; the plain sprite is turned off so only the tool icon is
                    // drawn.
                    _toolIcon.Initialize(ItemStackFactory.CreateItemStack(achievement.Item.type, 1, achievement.Item.metadata, achievement.Item.rgb));
                    _sprite.enabled = false;
                }
                else
                {
                    // The icon is cleared so an item from an earlier call does not stay on top of
                    // the named sprite.
                    _toolIcon.Clear();
                    _sprite.enabled = true;
                    // The name is the ParentId with its first character upper-cased, then a slash
                    // and the Id; ParentId "miner" and Id "dig_100" give "Miner/dig_100". An empty
                    // ParentId makes First throw.
                    _sprite.spriteName = $"{char.ToUpper(achievement.ParentId.First())}{achievement.ParentId.Substring(1)}/{achievement.Id}";
                }
            }
            // This is a chained assignment: the congratulation label and the message label are
            // both enabled only for Complete.
            _congratulationsLabel.enabled = MessageLabel.enabled = type == AchievementDetailsType.Complete;
            _congratulationsLabel.text = LangResources.Achievements.Congratulations;
            _descriptionLabel.gameObject.SetActive(type == AchievementDetailsType.Details);
            if (type == AchievementDetailsType.Details)
            {
                // The description is looked up under the achievement id with the "_description"
                // suffix in the Achievements table.
                _descriptionLabel.text = LangResources.Get($"{achievement.Id}_description", "Achievements");
                PositiveButton.Text = LangResources.Common.Play;
                _rewardMessage.gameObject.SetActive(true);
                _rewardCoins.text = achievement.CoinsReward.ToString();
                _rewardMessage.text = LangResources.Achievements.YouWillGet;
                _rewardMessage2.text = LangResources.Achievements.ByCompletingAchievement;
            }
            else
            {
                // This branch covers every type other than Details.
                PositiveButton.Text = LangResources.Achievements.AllAchievements;
                _rewardMessage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// DIG, SCRATCH, MINE_REGION and MINE_DEPTH share the miner background, and any unlisted
        /// task type throws ArgumentOutOfRangeException. AchievementListItem holds the same
        /// mapping, so a new task type has to be added in both places.
        /// </summary>
        private string GetSpriteNameByType(pTaskType type)
        {
            switch (type)
            {
                case pTaskType.CRAFT: return "CarpenterBackground";
                case pTaskType.KILL: return "WarriorBackground";
                case pTaskType.FARMER: return "FarmerBackground";
                case pTaskType.BLOCK_PLACED: return "DiggerBackground";
                case pTaskType.FEATURE: return "NewbieBackground";
                case pTaskType.CONSUME: return "TasterBackground";
                case pTaskType.SURVIVE: return "WizardBackground";
                case pTaskType.DIG:
                case pTaskType.SCRATCH:
                case pTaskType.MINE_REGION:
                case pTaskType.MINE_DEPTH: return "MinerBackground";
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

    }
}
