/*
 * Shows one crafting recipe as a clickable panel holding a table of ingredient icons. Initialize
 * must run first: it stores the tool buttons and moves them under the table. SetRecipe then fills
 * the buttons from the view models, picks a one-row or two-row layout and resizes every icon.
 * Clicks on the background sprite are passed on through the Clicked event.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Map.Item;
using Planet.Model.View.Game.Toolbox.CraftWindow;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using TestableComponentExtensions = Planet.Tools.Extensions.TestableComponentExtensions;

namespace Planet.View.Game.Toolbox.CraftWindow.Components
{
    public class CraftButton : TestableComponent
    {
        [Specify] private BoxCollider _collider;

        [Specify] private UISprite _background;

        [Specify("Items")] private UITablePositioned _table;
        /// <summary>
        /// Number of ingredient slots expected; Initialize only logs an error below this count and
        /// still uses whatever array it is given.
        /// </summary>
        public const int ToolButtonCount = 6;
        public const float ToolButtonScale = 0.67f;

        private IToolButton[] _toolButtons;

        public CraftButton(TestableGameObject obj) : base(obj)
        {
            // Clicks are caught on the background sprite's object, so _background must already be
            // assigned when the constructor body runs.
            UIEventListener.Get(_background.gameObject).onClick += go => OnClick();
        }

        public event Action Clicked;

        public UISprite Background => _background;

        /// <summary>
        /// Treats the local position as the center of the background, e.g. position (100, 50) with
        /// scale (80, 40) gives (60, 30) here and (140, 70) for TopRightCorner.
        /// </summary>
        public Vector2 BottomLeftCorner => (Vector2) Obj.Transform.LocalPosition - Scale * 0.5f;

        public BoxCollider Collider => _collider;

        public Vector2 Scale
        {
            get { return _background.GetVector2Scale(false); }
            set { _background.SetVector2Scale(value); }
        }

        public ITransform Table => new UnityTransform(_table.gameObject);

        public Vector2 TopRightCorner => (Vector2) Obj.Transform.LocalPosition + Scale * 0.5f;

        public void Clear()
        {
            // Depends on Initialize having assigned _toolButtons.
            foreach (var button in _toolButtons)
            {
                button.Clear();
            }
        }

        public void Initialize(IToolButton[] buttons)
        {
            if (buttons.Length < ToolButtonCount)
                SLogger.LogError(SLogger.LogComponents.GUI, "Amount of provided elements is less than required", false);

            _toolButtons = buttons;
            foreach (var btn in _toolButtons)
            {
                // Each button goes under the table, is shrunk and loses its own background so it
                // sits inside this panel's sprite.
                btn.Obj.Transform.Parent = Table;
                btn.SetLocalScale(ToolButtonScale);
                btn.DisableBackground();
            }
        }

        public void SetRecipe(IList<ICraftButtonViewModel> model)
        {
            int activeItemCount = 0;
            // Walks every slot rather than the model: the first model.Count slots are filled and
            // the rest are cleared, so a shorter recipe leaves no stale icons.
            for (var j = 0; j < _toolButtons.Length; j++)
            {
                if (j < model.Count)
                {
                    ++activeItemCount;
                    ItemStack itemStack = model[j].ItemStack;
                    var toolBtn = _toolButtons[j];
                    var itemCount = model[j].Count;
                    toolBtn.Reinitialize(itemStack, (byte) itemCount, 1f);
                    // Counts above 99 show as "99+", so 150 of an item reads "99+/" followed by
                    // the stack size.
                    string itemCountStr = itemCount > 99 ? "99+" : itemCount.ToString();
                    toolBtn.SetCount(string.Format("{0}/{1}", itemCountStr, itemStack.StackSize));
                }
                else
                {
                    _toolButtons[j].Clear();
                }
            }

            // With at least four as the divisor, one to four ingredients all get the four-slot
            // width, e.g. width 200 and padding.x 5 give (200 - 30) / 4 = 42.5 per icon.
            activeItemCount = MathU.Clamp(activeItemCount, 4, _toolButtons.Length);

            float sideSize;
            if (activeItemCount <= 4)
            {
                _table.columns = 0;
                sideSize = (Scale.x - 3 * _table.padding.x * 2f) / activeItemCount;
            }
            else
            {
                // Two rows: columns is half the ingredient count rounded up, so five gives three
                // columns and icons are sized to half the height.
                _table.columns = (model.Count + 1) / 2;
                sideSize = (Scale.y - _table.padding.y * 2f) / 2f;
            }

            for (var j = 0; j < _toolButtons.Length; j++)
            {
                // Cleared slots are resized too, so all table cells stay the same size.
                _toolButtons[j].Scale = Vector2.one * sideSize;
            }

            _table.repositionNow = true;
        }

        void OnClick()
        {
            OnClicked();
        }

        private void OnClicked()
        {
            Clicked?.Invoke();
        }
    }
}
