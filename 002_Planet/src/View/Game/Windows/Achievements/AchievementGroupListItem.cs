/*
 * Draws one achievement group button for the left column of the achievements window. Initialize
 * expects its value to be a Couple of group name and pTaskState, and sets a lock or check mark and
 * a colour from it. Select moves the widget 5 units left and widens the background by 10; Deselect
 * exactly reverses this, so the two calls must alternate. The _selected flag lets the item undo a
 * selection before it goes back to the pool.
 */
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View.Game.Shared.ListItem;
using Zenjector;
using Zenjector.Impl; 
using Zenjector.Interface;
using Zenjector.Module;
using protocol;

namespace Planet.View.Game.Windows.Achievements
{
    public class AchievementGroupListItem : ListItem , IAchievementGroupListItem
    {
        /// <summary>
        /// This is true between Select and Deselect; OnPutToPool reads it to restore the unselected
        /// position and width.
        /// </summary>
        private bool _selected;

        [Specify("Name")]
        protected override UILabel Label { get; set; }

        [Specify("State")]
        private UISprite LockState { get; set; }


        public AchievementGroupListItem(
            [Resource("Prefabs/View/Game/Achievement/AchievementGroupItem", ScenePath = "PoolableObject", Name = "AchievementGroup")] TestableGameObject obj,
            [Resource("Fonts/TTF/Arial")] UnityEngine.Font unityFont,
            [Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
        }


        public void Deselect()
        {
            _selected = false;
            // Deselect undoes Select's shift and widening. If it is called on an item that is not
            // selected, the item still moves right and shrinks.
            Widget.SetLocalPositionX(Widget.GetLocalPosition().x + 5f);
            Background.width -= 10;
            ((UISprite)Background).spriteName = "GroupButtonUnfocused";
        }


        public void Initialize(
            ITransform parent,
            string name,
            string text,
            bool completed,
            object value,
            Planet.Enums.View.FontType fontType,
            UIScrollView uiScrollView,
            int itemsWidth = int.MinValue)
        {
            base.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);
            Label.text = name;
            // The cast throws if value is not a Couple of string and pTaskState. The marker shows
            // for locked groups and for completed ones.
            LockState.enabled = ((Couple<string, pTaskState>) value).Second == pTaskState.LOCKED || completed;
            // A completed group shows a check mark; a group that is only locked shows the lock.
            LockState.spriteName = completed ? "CheckComplete" : "LockLeftPanel";
            // White is used only for locked groups that are not completed. Completed groups and
            // groups that are neither locked nor completed are green.
            Background.color = LockState.enabled && !completed ? UnityEngine.Color.white : UnityEngine.Color.green;
            Button.defaultColor = LockState.enabled && !completed ? UnityEngine.Color.white : UnityEngine.Color.green;
        }

        public void Select()
        {
            _selected = true;
            Widget.SetLocalPositionX(Widget.GetLocalPosition().x - 5f);
            Background.width += 10;
            ((UISprite)Background).spriteName = "GroupButtonFocused";
        }

        public override void OnPutToPool()
        {
            // The selection offset is undone first, so a reused item starts at its normal position
            // and width.
            if (_selected)
                Deselect();
            base.OnPutToPool();
        }
    }
}
