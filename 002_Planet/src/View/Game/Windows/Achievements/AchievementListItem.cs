/*
 * Draws one row of the achievement list from an IAchievement passed in as the item value. The row
 * shows a state mark, a count badge, a background by task type or a lock, the coin reward, an icon
 * and a progress text. The icon is either a tool icon built from the achievement's item or a
 * sprite named from the parent id and the id. OnPutToPool clears the tool icon and the sprite, so
 * a pooled row does not show the previous achievement's icon when it is reused.
 */
using System;
using System.Linq;
using protocol;
using Planet.Enums.View;
using Planet.Model.Achievement;
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View.Game.Shared.ListItem;
using Planet.View.Shared.ToolButton;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Windows.Achievements
{
    public class AchievementListItem : ListItem, IAchievementListItem
    {
        [Specify("Coins/Count")]
        private UILabel _coins;

        [Specify("IconBackground/Icon/Count")]
        private UILabel _count;

        [Specify("IconBackground/Icon")]
        private UISprite _icon;

        [Specify("IconBackground")]
        private UISprite _iconBackground;

        [Specify("Progress")]
        private UILabel _progress;

        [Specify("State")]
        private UISprite _state;

        private readonly IItemStackFactory _itemStackFactory;
        private readonly IToolIcon _toolIcon;

        public AchievementListItem(
            [Resource("Prefabs/View/Game/Achievement/AchievementListItem", ScenePath = "PoolableObject")] TestableGameObject obj,
            [Resource("Fonts/TTF/Arial")] UnityEngine.Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            IToolIcon toolIcon,
            IItemStackFactory itemStackFactory,
            ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
            _itemStackFactory = itemStackFactory;
            _toolIcon = toolIcon;
            _toolIcon.SetParentTransform(new UnityTransform(_iconBackground.gameObject));
            // The tool icon is 4 units smaller than the icon background on each axis; an 80x80
            // background gives 76x76.
            _toolIcon.Scale = new UnityEngine.Vector2(_iconBackground.width - 4, _iconBackground.height - 4);
        }


        public override void Initialize(ITransform parent, string name, string text, object value, Planet.Enums.View.FontType fontType, UIScrollView uiScrollView, int itemsWidth = int.MinValue)
        {
            // The cast runs before base.Initialize, so a value that is not an IAchievement throws
            // before anything is drawn.
            var data = (IAchievement)value;
            base.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);
            _state.spriteName = data.State == pTaskState.DONE
                             ? "CheckComplete"
                             : data.State == pTaskState.ACTIVE
                                 ? "CheckActive"
                                 : "LockAll";
            _state.enabled = (data.State != pTaskState.LOCKED);
            _count.gameObject.SetActive(data.RequiredProgress > 1 && data.State != pTaskState.LOCKED);
            if (_count.gameObject.activeSelf)
                _count.text = data.RequiredProgress.ToString();

            // Locked rows use the lock sprite, so GetSpriteNameByType is never called for them and
            // cannot throw on their type.
            _iconBackground.spriteName = data.State == pTaskState.LOCKED ? "LockFocus" : GetSpriteNameByType(data.Type);
            _coins.text = data.CoinsReward.ToString();
            if (data.Item != null)
            {
                if (data.State != pTaskState.LOCKED)
                {
                    _toolIcon.Enabled = true;
                    _toolIcon.Initialize(_itemStackFactory.CreateItemStack(data.Item.type, 1, data.Item.metadata, data.Item.rgb));
                }
                else
                {
                    // A locked achievement with an item hides the tool icon entirely rather than
                    // showing the item.
                    _toolIcon.Enabled = false;
                }
            }
            else
            {
                _toolIcon.Enabled = true;
                // Without an item, the tool icon is cleared so it does not cover the sprite. For a
                // locked row _icon is left untouched, which means disabled when the row came
                // through OnPutToPool.
                _toolIcon.Clear();
                if (data.State != pTaskState.LOCKED)
                {
                    _icon.enabled = true;
                    _icon.spriteName = $"{char.ToUpper(data.ParentId.First())}{data.ParentId.Substring(1)}/{data.Id}";
                }
            }

            // Progress text is hidden when nothing is required or the achievement is locked;
            // otherwise Progress 3 of RequiredProgress 10 reads "3/10".
            if (data.RequiredProgress == 0 || data.State == pTaskState.LOCKED)
            {
                _progress.enabled = false;
                return;
            }
            _progress.text = $"{data.Progress}/{data.RequiredProgress}";
            _progress.enabled = true;
        }

        public override void OnPutToPool()
        {
            // The tool icon and the sprite are both reset, because Initialize turns on only the
            // one it needs.
            _toolIcon.Clear();
            _toolIcon.Enabled = false;
            _icon.enabled = false;
            base.OnPutToPool();
        }

        /// <summary>
        /// This holds the same mapping as AchievementDetailsWindowView and must be kept in step
        /// with it; unlisted task types throw ArgumentOutOfRangeException.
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
