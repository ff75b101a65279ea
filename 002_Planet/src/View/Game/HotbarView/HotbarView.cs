/*
 * Shows a horizontal hotbar of tool buttons and works out for itself how many fit. CalculateSize
 * or SetOffset hooks BackgroundOnChange to the background's next change. The first run creates up
 * to nine buttons through the factory, fixes the background width and raises Ready with the count;
 * later runs only recompute DeadArea and raise Ready again. Initialize and the Update overloads
 * read the player's hotbar array, which maps each hotbar position to a main-inventory slot, and
 * refresh buttons through the factory before Reposition lays them out. Button clicks and long
 * presses are re-raised as this view's own events.
 */
#region Usings

using Planet.Model.Inventory;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Shared.ToolButton;
using Planet.Service.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

#endregion Usings

namespace Planet.View.Game.HotbarView
{
    public class HotbarView : View, IHotbarView
    {
        [Specify]
        private UISprite _background;

        [Specify("Panel/BlockNameLabel")]
        private UILabel _blockNameLabel;

        [Specify("Panel/BlockNameLabel")]
        private TweenColor _blockNameLabelTweenColor;

        [Specify("Panel/BlockNameLabel")]
        private UIWidget _blockNameLabelWidget;

        [Specify("InnerBackground")]
        private UISprite _innerBackground;

        [Specify("InnerBackground/ShowInventoryButton")]
        private UIButtonAdv _showInventoryButton;

        /// <summary>
        /// Buttons in left-to-right order; button i shows the main-inventory slot stored at
        /// HotBar[i]. The list is filled once, by the first BackgroundOnChange run that finds it
        /// empty.
        /// </summary>
        private readonly List<IToolButton> _instantiatedButtons = new List<IToolButton>();
        private readonly ITransform _innerBackgroundTransform;
        private readonly IToolButtonFactory _toolButtonFactory;

        /// <summary>
        /// Layout width of one button. Button centres fall on odd multiples of HalfFullButtonSize,
        /// so the first centre sits half a button in from the left edge.
        /// </summary>
        private const float FullButtonSize = 65.4f;
        private const float HalfFullButtonSize = 32.7f;
        /// <summary>
        /// Slots reserved in the width for non-tool buttons. The constructor turns this into
        /// _currentSlotButtons = 1, which is room for the show-inventory button placed after the
        /// last tool button.
        /// </summary>
        private const int SlotButtons = 2;

        private Color _currentColor = Color.white;

        /// <summary>
        /// Number of tool buttons decided by BackgroundOnChange. It stays zero until then, which
        /// Initialize reports as an error.
        /// </summary>
        private int _buttonsCount;
        private int _currentSlotButtons;

        /// <summary>
        /// Background x position captured when the buttons are built; SetLeftHandMode mirrors it
        /// around zero.
        /// </summary>
        private float _initialPositionX;

        private int _lastOffset;
        /// <summary>
        /// Copy of the anchor from SetAnchor with its left and right targets removed, so SetOffset
        /// reapplies only the vertical part.
        /// </summary>
        private AnchorAdvanced _originalAnchors;

        public HotbarView([Resource("Prefabs/View/Game/Toolbox/Hotbar", ScenePath = "UIRoot/Game/Toolbox")]
            TestableGameObject obj, IToolButtonFactory toolButtonFactory, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _toolButtonFactory = toolButtonFactory;
            // The bound widgets are read here, so they must already be set when the constructor
            // body runs.
            _innerBackgroundTransform = new UnityTransform(_innerBackground.gameObject);
            _currentSlotButtons = SlotButtons - 1;
            _showInventoryButton.Clicked += ShowInventoryButtonOnClick;
            // Invalidates the background on every change until BackgroundOnChange sets onChange to
            // null, which removes this handler as well.
            _background.onChange += () => {_background.Invalidate(true);};
        }

        public event Action<int> Ready;

        public Rect DeadArea { get; private set; }

        public Transform InventoryButton
        {
            get { return _showInventoryButton.transform; }
        }

        public UIWidget Widget
        {
            get { return _background; }
        }

        public event Action ShowInventoryButtonClicked;

        public event Action<IToolButton> ToolButtonClicked;

        public event Action<IToolButton> ToolButtonLongPress;

        /// <summary>
        /// Resetting the anchors changes the background, and sizing waits for that change; the
        /// result arrives through Ready.
        /// </summary>
        public void CalculateSize()
        {
            _background.ResetAnchors();
            _background.onChange += BackgroundOnChange;
        }

        public void DeselectAll()
        {
            for (var i = 0; i < _instantiatedButtons.Count; i++)
            {
                if (!_instantiatedButtons[i].Selected)
                {
                    continue;
                }

                _instantiatedButtons[i].Selected = false;
            }
        }

        public void DeselectButton(IToolButton button)
        {
            if (button == null)
            {
                return;
            }

            button.Selected = false;
        }

        /// <summary>
        /// Positions past the end fall back to the last button, so with nine buttons pos 12 returns
        /// index 8. Negative positions and an empty list are not handled and throw.
        /// </summary>
        public IToolButton GetToolButton(int pos)
        {
            if (pos > _instantiatedButtons.Count - 1)
            {
                return _instantiatedButtons[_instantiatedButtons.Count - 1];
            }
            return _instantiatedButtons[pos];
        }

        /// <summary>
        /// Wraps the game object behind the background transform of the button at index; index goes
        /// straight into the list.
        /// </summary>
        public ITransform GetWorkbenchSlotTransform(int index)
        {
            return new UnityTransform(_instantiatedButtons[index].BackgroundsTransform.transform.gameObject);
        }

        /// <summary>
        /// Meant to run after Ready. Both checks only log, and the loop still runs. Each button i
        /// gets the stack at MainInventory[HotBar[i]], a four-digit name such as "0003", scale 1
        /// and the inventory's changeable flag. Returns the background width fixed during sizing.
        /// </summary>
        public int Initialize(IInventoryPlayer inventory)
        {
            if (_buttonsCount == 0)
            {
                SLogger.LogError("HotbarView._buttonsCount == 0 don't use it until it is Ready", false);
            }

            if (inventory.HotBar.Length < _buttonsCount)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, "Array count is less than needed: " + inventory.HotBar.Length + ";" +
                    _buttonsCount + ";" + _instantiatedButtons.Count);
            }

            for (var i = 0; i < _instantiatedButtons.Count; i++)
            {
                var slot = inventory.HotBar[i];
                var itemStack = inventory.MainInventory[slot];

                var toolButton = _instantiatedButtons[i];
                _toolButtonFactory.UpdateToolButton(toolButton, i.ToString("0000"), new InventorySlot(slot, itemStack), 1f, inventory.ChangeableInventory);
            }

            Reposition();
            SLogger.Log(SLogger.LogComponents.GUI, () => "HotbarView - Initialize");

            return _background.width;
        }

        /// <summary>
        /// Clears the selection, then selects through the index overload of SetActiveToolButton,
        /// which clamps index 0 against the list.
        /// </summary>
        public void Reset()
        {
            DeselectAll();
            if(_instantiatedButtons.Count > 0)
            {
                SetActiveToolButton(0);
            }
        }

        public void SetAnchor(AnchorAdvanced anchor, UnityEngine.Transform blockNameLabelParent)
        {
            _background.SetAnchorAdvanced(anchor);
            // Left and right are cleared so SetOffset reapplies only the vertical anchoring to the
            // background.
            _originalAnchors = new AnchorAdvanced(anchor)
            {
                Right = null,
                Left = null
            };
            // The block name label is anchored to the given parent rather than to the hotbar,
            // using a fixed offset array.
            _blockNameLabelWidget.SetAnchorAdvanced(new AnchorAdvanced(blockNameLabelParent, new[] { 0, 0, 0, 40 }, NGUIExtensions.AnchorRelative.LeftRightTop));
        }

        public void SetBlockNameText(string value)
        {
            _blockNameLabel.text = value;
            // Rewinding before Play restarts the colour tween for every new name, even while the
            // previous one is still running.
            _blockNameLabelTweenColor.ResetToBeginning();
            _blockNameLabelTweenColor.Play(true);
        }

        public void SetColor(Color color)
        {
            // Returning on an unchanged colour avoids pushing the same colour to every button
            // again.
            if (_currentColor == color)
            {
                return;
            }

            _blockNameLabel.gradientTop = color;
            _currentColor = color;
            foreach (var toolButton in _instantiatedButtons)
            {
                toolButton.SetColor(color);
            }

            // Only RGB is taken from the new colour; the label keeps its current alpha, which the
            // colour tween may be animating.
            _blockNameLabel.color = new Color(color.r, color.g, color.b, _blockNameLabel.color.a);
        }

        public void SetLeftHandMode(bool isLeftHandMode)
        {
            // Mirrors the x captured at sizing: 200 becomes -200 in left-hand mode and stays 200
            // otherwise. Before sizing the value is 0, so both modes give 0.
            Widget.cachedTransform.localPosition = new Vector3(isLeftHandMode
                                                                   ? -_initialPositionX
                                                                   : _initialPositionX,
                                                               Widget.cachedTransform.localPosition.y);
        }

        public void SetOffset(int offset)
        {
            // An unchanged offset will not move the background, so BackgroundOnChange is called
            // directly to recompute DeadArea and raise Ready.
            if (offset == _lastOffset)
            {
                BackgroundOnChange();
                return;
            }

            _lastOffset = offset;
            // Moving the background vertically triggers a change, which runs BackgroundOnChange
            // once through the handler added next.
            _background.SetVerticalOffset(_originalAnchors, offset);
            _background.onChange += BackgroundOnChange;
        }

        public void Update(IInventoryPlayer inventory, IToolButton selectedToolButton)
        {
            if (inventory.HotBar.Length < _buttonsCount - 1)
            {
                SLogger.LogError(SLogger.LogComponents.GUI, "Array count is less than needed");
            }

            // Refreshes every button and selects the one whose hotbar slot equals
            // selectedToolButton.Index, but only when that slot holds an item; that button also
            // blinks. The emptiness check comes first, so selectedToolButton is read only for
            // non-empty slots.
            for (var i = 0; i < _buttonsCount; i++)
            {
                var toolButton = _instantiatedButtons[i];
                var currentSlot = inventory.HotBar[i];
                var itemStack = inventory.MainInventory[currentSlot];

                UpdateToolButton(inventory, i);

                if (itemStack.IsEmpty || currentSlot != selectedToolButton.Index)
                {
                    continue;
                }

                SetActiveToolButton(toolButton);
                toolButton.Blink();
            }

            Reposition();
        }

        public void Update(IInventoryPlayer inventory, int slot, bool selectSlot = true)
        {
            // Finds the first hotbar position mapped to the given main-inventory slot, refreshes
            // only that button and optionally selects it. If no position maps to the slot, only
            // Reposition runs.
            for (var i = 0; i < _buttonsCount; i++)
            {
                if (slot != inventory.HotBar[i])
                {
                    continue;
                }

                UpdateToolButton(inventory, i);

                if (!selectSlot)
                {
                    break;
                }

                var toolButton = _instantiatedButtons[i];
                SetActiveToolButton(toolButton);

                break;
            }

            Reposition();
        }

        public void Update(IInventoryPlayer inventory)
        {
            for (var i = 0; i < _buttonsCount; i++)
            {
                UpdateToolButton(inventory, i);
            }

            Reposition();
        }

        /// <summary>
        /// Events are cleared so subscribers are not held after release. The buttons are added to
        /// the base list so the caller releases them together with the view.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            Ready = null;
            ShowInventoryButtonClicked = null;
            ToolButtonClicked = null;
            ToolButtonLongPress = null;
            var list = base.Release();
            foreach (var instantiatedButton in _instantiatedButtons)
            {
                list.Add(instantiatedButton);
            }

            return list;
        }

        public override void Close()
        {
            // Clearing the label means a reopened hotbar starts without the old block name.
            _blockNameLabel.text = string.Empty;
            base.Close();
        }

        public override void Show()
        {
            base.Show();
            // Anchors are reset and updated after base.Show, so the widget is laid out against its
            // current anchor targets once visible.
            Widget.ResetAndUpdateAnchors();
            Widget.Update();
        }

        private void ShowInventoryButtonOnClick()
        {
            OnShowInventoryButtonClicked();
        }

        /// <summary>
        /// The click is reported before the name is shown, so handlers can change the selection
        /// first. The name appears only if the button ends up selected and holds an item.
        /// </summary>
        private void ToolButtonOnClicked(IToolButton toolButton)
        {
            OnToolButtonClicked(toolButton);
            if (toolButton.Selected && !toolButton.ItemStack.IsEmpty)
            {
                SetBlockNameText(toolButton.ItemStack.ItemName);
            }
        }

        private void ToolButtonOnLongPress(IToolButton toolButton)
        {
            ToolButtonLongPress?.Invoke(toolButton);
        }

        protected virtual void OnReady(int buttonsCount)
        {
            Ready?.Invoke(buttonsCount);
        }

        private void BackgroundOnChange()
        {
            // Removing itself first makes each subscription run once, whether it came from
            // CalculateSize or from SetOffset.
            _background.onChange -= BackgroundOnChange;
            if (_instantiatedButtons.Count == 0)
            {
                // Counts the buttons that fit in the inner background, minus the reserved slot. A
                // width of 700 at scale 1 gives floor(700 / 65.4) = 10, minus 1 = 9. The result is
                // then capped at nine.
                _buttonsCount = MathU.FloorToInt(_innerBackground.width / (FullButtonSize * this.GetLocalScale().x)) - _currentSlotButtons;
                if (_buttonsCount > 9)
                {
                    _buttonsCount = 9;
                }

                // Drops every onChange handler, including the constructor's invalidate lambda, so
                // setting the width below does not re-enter sizing.
                _background.onChange = null;
                // Detaching the horizontal anchor targets keeps the explicit width set below in
                // place.
                _background.rightAnchor.target = null;
                _background.leftAnchor.target = null;
                _initialPositionX = Widget.cachedTransform.localPosition.x;
                for (var i = 0; i < _buttonsCount; i++)
                {
                    var toolButton = _toolButtonFactory.CreateToolButton<IToolButton>(_innerBackgroundTransform,
                                                                                      i.ToString("0000"), new InventorySlot(i), null);
                    toolButton.SetColor(_currentColor);
                    _instantiatedButtons.Add(toolButton);
                    toolButton.Clicked += ToolButtonOnClicked;
                    toolButton.LongPress += ToolButtonOnLongPress;
                }

                Reposition();

                // The width covers the buttons plus the reserved slot, plus the inner background's
                // anchor insets. Nine buttons with insets 10 and -10 give floor(10 * 65.4 + 20) =
                // 674.
                var width = MathU.FloorToInt((_instantiatedButtons.Count + _currentSlotButtons) * FullButtonSize + (_innerBackground.leftAnchor.absolute -
                    _innerBackground.rightAnchor.absolute));
                _background.width = width;
            }

            // These two run on every call, including calls made after the buttons exist.
            SetDeadArea();
            OnReady(_buttonsCount);
        }

        private void Reposition()
        {
            // Centres advance by one button width. Three buttons sit at 32.7, 98.1 and 163.5, and
            // the inventory button at 228.9.
            var position = HalfFullButtonSize;
            foreach (var toolButton in _instantiatedButtons)
            {
                toolButton.SetLocalPosition(position);
                position += FullButtonSize;
            }

            _showInventoryButton.SetLocalPositionX(position);
        }

        private void SetActiveToolButton(IToolButton toolButton)
        {
            DeselectAll();
            toolButton.Selected = true;
        }

        private void SetActiveToolButton(int index)
        {
            // The first button with an empty stack is only a fallback for negative indexes.
            // Non-negative ones go through GetToolButton and are clamped to the last button.
            IToolButton nextToolButton = null;
            for (var i = 0; i < _instantiatedButtons.Count; i++)
            {
                var toolButton = _instantiatedButtons[i];
                if (!toolButton.ItemStack.IsEmpty)
                {
                    continue;
                }

                nextToolButton = toolButton;
                break;
            }

            var selectedToolButton = index > -1 ? GetToolButton(index) : nextToolButton;
            if (selectedToolButton != null)
            {
                SetActiveToolButton(selectedToolButton);
                return;
            }

            // Reached only for a negative index when no button is empty.
            SLogger.LogWarning(SLogger.LogComponents.GUI, () => "Invalid hotkey index");
        }

        private void SetDeadArea()
        {
            // The rect is centred horizontally on the background's screen position and starts at
            // that point's y. Its size is the background scale times the parent's x scale.
            var deadScreenPosition = _background.anchorCamera.WorldToScreenPoint(_background.transform.position);
            var size = _background.GetVector2Scale(true) * Obj.Transform.Parent.LocalScale.x;
            DeadArea = new Rect(deadScreenPosition.x - size.x * 0.5f, deadScreenPosition.y, size.x, size.y);
        }

        private void UpdateToolButton(IInventoryPlayer inventory, int i)
        {
            _toolButtonFactory.UpdateToolButton(_instantiatedButtons[i], i.ToString("0000"),
                new InventorySlot(inventory.HotBar[i], inventory.MainInventory[inventory.HotBar[i]]),
                1f, inventory.ChangeableInventory);
        }

        private void OnShowInventoryButtonClicked()
        {
            ShowInventoryButtonClicked?.Invoke();
        }

        private void OnToolButtonClicked(IToolButton obj)
        {
            ToolButtonClicked?.Invoke(obj);
        }
    }
}
