/*
 * A clickable inventory slot button drawn over the item icon, with a background, count label,
 * selection frame, durability bar and long-press progress bar. It binds to an InventorySlot, draws
 * that slot's stack, and raises Clicked, LongPress and Pressed. Clicks and presses arrive through
 * NGUI's UIEventListener. When press processing is on, holding a non-empty slot starts a 100 ms
 * System.Timers.Timer. The timer's ticks run off the main thread and queue main-thread work that
 * measures the hold, grows the progress bar and fires LongPress after two seconds. Release unhooks
 * the timer, delayed actions, listeners and events before the base release.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Inventory;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.ToolButton
{
    public class ToolButton : ToolIcon, IToolButton
    {
        [Specify("BackgroundSprite")]
        private UISprite _backgroundSprite = null;
        [Specify("CountLabel")]
        private UILabel _countLabel = null;
        [Specify("BackgroundSprite")]
        private UIDragScrollView _dragScrollView = null;
        [Specify("DurabilitySprite")]
        private UISprite _durabilitySprite = null;
        [Specify("FrameSprite")]
        private UISprite _frameSprite = null;
        [Specify("ProgressSprite")]
        private UISprite _progressSprite = null;
        /// <summary>
        /// The timeout is in seconds and is compared against the difference of Time.time *
        /// Time.timeScale readings.
        /// </summary>
        private const float LongPressTimeout = 2f;
        public const float Padding = 3.4f;
        public const int Size = 62;
        private readonly IAudioController _audioController;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly int _initialDurabilitySpriteWidth;
        private readonly int _initialProgressSpriteHeight;
        private readonly IThreadController _threadController;
        /// <summary>
        /// Elapsed is raised on a thread-pool thread, which is why every tick hands its Unity work
        /// to the thread controller.
        /// </summary>
        private readonly Timer _timer = new Timer(100);
        /// <summary>
        /// This holds the hold progress as a fraction of LongPressTimeout. Zero means no tick has
        /// run yet for the current press, and the first tick uses that to raise Clicked.
        /// </summary>
        private float _currentPressedTime;
        private float _elapsedTime;
        private InventorySlot _inventorySlot;
        /// <summary>
        /// This holds the scaled time at which the press began. Zero means no press is being timed,
        /// for example after LongPress has fired.
        /// </summary>
        private float _pressStartedTime;
        private bool _processPressedEvent;
        /// <summary>
        /// The suffix is "+" when the displayed count was clipped to 99; otherwise it is empty.
        /// </summary>
        private string _suffix;
        /// <summary>
        /// This gates the ticks so that only one main-thread task is pending at a time. Ticks
        /// arriving while it is false are dropped.
        /// </summary>
        private bool _timerProcessed;

        public ToolButton([Resource("Prefabs/View/Shared/ToolButton")]TestableGameObject obj, IBlockSet blockSet,
                          IDelayedStartLauncher delayedStartLauncher, IAudioController audioController,
                          IThreadController threadController, IAtlasResources atlasResources)
            : base(obj, blockSet, atlasResources)
        {
            _delayedStartLauncher = delayedStartLauncher;
            _audioController = audioController;
            _threadController = threadController;
            // The full bar sizes are captured here; progress height and remaining durability width
            // are computed as fractions of them.
            _initialProgressSpriteHeight = _progressSprite.height;
            _initialDurabilitySpriteWidth = _durabilitySprite.width;
            // Clicks play the button sound before raising Clicked. Presses feed the long-press
            // timing.
            UIEventListener.Get(_backgroundSprite.gameObject).onClick += go => ButtonOnClick();
            UIEventListener.Get(_backgroundSprite.gameObject).onPress += ButtonOnPress;
            _timer.Elapsed += TimerOnElapsed;
            // Any change to the background sprite hides the progress bar.
            _backgroundSprite.onChange += BackgroundSpriteOnChange;
        }

        /// <summary>
        /// ToolIcon.Scale measures this widget, so the button's scale is based on its background
        /// sprite.
        /// </summary>
        protected override UIWidget _widget
        {
            get {
                return _backgroundSprite;
            }
        }

        public event Action<IToolButton> Clicked;
        public event Action<IToolButton> LongPress;
        public event Action<IToolButton, float> Pressed;

        public Transform BackgroundsTransform
        {
            get {
                return _backgroundSprite.transform;
            }
        }

        public int Index
        {
            get {
                return _inventorySlot.Index;
            }
        }

        public ItemStack ItemStack
        {
            get {
                return _inventorySlot.ItemStack;
            }
        }

        public bool Selected
        {
            get {
                return _frameSprite.enabled;
            }
            set {
                _frameSprite.enabled = value;
            }
        }


        /// <summary>
        /// The timer is stopped first so that no new ticks queue work while the listeners and event
        /// subscribers are being removed.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            _timer.Stop();
            _timer.Elapsed -= TimerOnElapsed;
            _delayedStartLauncher.StopAll();
            _backgroundSprite.onChange = null;
            UIEventListener.Get(_backgroundSprite.gameObject).Clear();
            Clicked = null;
            LongPress = null;
            Pressed = null;
            return base.Release();
        }


        /// <summary>
        /// StopAll cancels every pending action on this launcher, including an earlier blink. The
        /// background then alternates between transparent and white at delays of 100, 300, 500 and
        /// 700, ending white.
        /// </summary>
        public void Blink()
        {
            _delayedStartLauncher.StopAll();
            var backgroundSpriteColor = new Color(1, 1, 1, 0);
            _backgroundSprite.color = Color.white;
            _delayedStartLauncher.PerformAction(() => {
                _backgroundSprite.color = backgroundSpriteColor;
            }, 100, true, false);
            _delayedStartLauncher.PerformAction(() => {
                _backgroundSprite.color = Color.white;
            }, 300, true, false);
            _delayedStartLauncher.PerformAction(() => {
                _backgroundSprite.color = backgroundSpriteColor;
            }, 500, true, false);
            _delayedStartLauncher.PerformAction(() => {
                _backgroundSprite.color = Color.white;
            }, 700, true, false);
        }

        public void DisableBackground()
        {
            _backgroundSprite.enabled = false;
            _progressSprite.gameObject.SetActive(false);
            _durabilitySprite.gameObject.SetActive(false);
        }

        public void Initialize(ITransform parent, string name, InventorySlot inventorySlot, float alpha = 1f,
                               UIScrollView uiScrollView = null, bool processPressedEvent = false)
        {
            // With no scroll view the drag-scroll component is destroyed, so dragging the button
            // scrolls nothing. The slot is stored before Initialize(count, alpha) runs, because
            // that call reads it.
            _processPressedEvent = processPressedEvent;
            if (uiScrollView == null)
            {
                UnityEngine.Object.Destroy(_dragScrollView);
            }
            else
            {
                _dragScrollView.scrollView = uiScrollView;
            }
            _inventorySlot = inventorySlot;
            Initialize(inventorySlot.ItemStack.StackSize, alpha);
            Initialize(parent, name);
        }

        /// <summary>
        /// An empty stack clears the button and does not store the stack. The count shown can
        /// differ from the stack size.
        /// </summary>
        public void Reinitialize(ItemStack itemStack, byte count, float alpha = 1)
        {
            if (itemStack.IsEmpty)
            {
                Clear();
                return;
            }
            _inventorySlot.SetItemStack(itemStack);
            Initialize(count, alpha);
        }

        public void Reinitialize(ItemStack itemStack)
        {
            Reinitialize(itemStack, itemStack.StackSize);
        }

        /// <summary>
        /// The timer stops at once, while the progress reset is queued on the main thread because
        /// it touches Unity objects.
        /// </summary>
        public void ResetLongPress()
        {
            _timer.Stop();
            _threadController.AddTask(() => {
                _elapsedTime = 0f;
                _progressSprite.height = 0;
                _progressSprite.cachedGameObject.SetActive(false);
            }, Planet.Enums.Thread.Priority.MainThread, Planet.Enums.Thread.TaskType.Default, false);
        }

        public void SetColor(Color hudColor)
        {
            _frameSprite.color = hudColor;
        }

        /// <summary>
        /// Counts of 1 or less hide the label. Any other count gets the last suffix appended: 5
        /// becomes "5", and a clipped count becomes "99+".
        /// </summary>
        public void SetCount(int value)
        {
            if (value > 1)
            {
                SetCount(value + _suffix);
            }
            else
            {
                _countLabel.enabled = false;
            }
        }

        public void SetCount(string value)
        {
            _countLabel.text = value;
            if (!_countLabel.enabled)
            {
                _countLabel.enabled = true;
            }
        }

        public void SetIndex(int index)
        {
            _inventorySlot.SetIndex(index);
        }

        /// <summary>
        /// A tool button stands on its own; it is not part of another button.
        /// </summary>
        public IToolButton Parent
        {
            get { return null; }
        }

        public GameObject gameObject
        {
            get { return Obj.Transform.Transform.gameObject; }
        }

        public Transform transform
        {
            get { return Obj.Transform.Transform; }
        }

        public void SetSelection(bool state)
        {
            Selected = state;
        }

        /// <summary>
        /// Shows a picture instead of an item, with a text on the count label. With a locKey the
        /// text is the term locKey of the language sheet named by text.
        /// </summary>
        public void Set(Sprite sprite, string text, string locKey = null)
        {
            // Clear disables every quad and empties the slot, so only the flat quad set here is
            // visible. SetCount(string) always shows the label, even for empty text.
            Clear();
            var flatIcon = Sprites[0];
            flatIcon.enabled = sprite != null;
            if (sprite != null)
            {
                flatIcon.mainTexture = sprite.texture;
            }

            SetCount(locKey == null ? text : LanguageWrapper.Get(locKey, text));
        }

        /// <summary>
        /// The background sprite is named after the kind of slot.
        /// </summary>
        public void SetType(ToolButtonType type)
        {
            _backgroundSprite.spriteName = "ToolButton/" + type;
        }

        public void Update(string name, InventorySlot inventorySlot, float alpha, bool processingPressedEvent)
        {
            // This rebinds under the current parent without a scroll view, so the drag-scroll
            // component is destroyed here as well.
            Initialize(Obj.Transform.Parent, name, inventorySlot, alpha, null, processingPressedEvent);
        }

        /// <summary>
        /// The durability bar and count label are hidden and the slot emptied before the base call
        /// disables every icon quad.
        /// </summary>
        public override void Clear()
        {
            _durabilitySprite.gameObject.SetActive(false);
            SetCount(0);
            _inventorySlot.Clear();
            base.Clear();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (!_timerProcessed)
            {
                return;
            }
            _timerProcessed = false;
            _threadController.AddTaskToMainThread(() => {
                // A zero start time means the press already finished as a long press. This return
                // leaves the gate false, so later ticks are dropped until a new press reopens it.
                if (MathU.Approximately(_pressStartedTime, 0f, 1e-06f))
                {
                    return;
                }

                // Here is a sample hold. A press at 10.0 read at 11.0 gives 1 second elapsed, a
                // progress of 0.5, and a bar target of half the initial height. Past 2 seconds,
                // Pressed fires with 1, then LongPress fires, and the timer stops.
                _elapsedTime = Time.time * Time.timeScale - _pressStartedTime;
                if (_elapsedTime > LongPressTimeout)
                {
                    _pressStartedTime = 0f;
                    OnPressed(1f);
                    OnLongPress();
                    _progressSprite.cachedGameObject.SetActive(false);
                    _timer.Stop();
                }
                else
                {
                    // On the first tick of a press, Clicked is raised and the progress bar appears
                    // empty.
                    if (MathU.Approximately(_currentPressedTime, 0f, 1e-06f))
                    {
                        OnClicked();
                        _progressSprite.height = 0;
                        _progressSprite.cachedGameObject.SetActive(true);
                    }

                    _currentPressedTime = _elapsedTime / LongPressTimeout;
                    // The new height comes from MathU.Lerp between the current height and the
                    // target for this elapsed time, then is truncated to an int.
                    float height = MathU.Lerp(_progressSprite.height,
                                              _initialProgressSpriteHeight * _elapsedTime / LongPressTimeout, 100f);
                    _progressSprite.height = (int)height;
                }
                // The gate reopens only after this task runs, so the next tick can queue another.
                _timerProcessed = true;
            }, true, Planet.Enums.Thread.TaskType.Default);
        }

        private void BackgroundSpriteOnChange()
        {
            _progressSprite.gameObject.SetActive(false);
        }

        private void ButtonOnClick()
        {
            _audioController.PlayButtonClick();
            OnClicked();
        }

        private void ButtonOnPress(GameObject go, bool state)
        {
            // Press events are ignored unless Initialize enabled them. Pressing down on an empty
            // slot starts no timing.
            if (!_processPressedEvent)
            {
                return;
            }
            if (state)
            {
                if (!ItemStack.IsEmpty)
                {
                    _currentPressedTime = 0f;
                    _pressStartedTime = Time.time * Time.timeScale;
                    _timer.Start();
                    _timerProcessed = true;
                }
            }
            else
            {
                _timer.Stop();
                // Pressed reports the last measured fraction, which is 0 if the button is released
                // before the first tick.
                OnPressed(_currentPressedTime);
                _threadController.AddTask(() => {
                    _progressSprite.cachedGameObject.SetActive(false);
                }, Planet.Enums.Thread.Priority.MainThread, Planet.Enums.Thread.TaskType.Default, false);
            }
        }

        private void Initialize(byte count, float alpha)
        {
            if (_inventorySlot.ItemStack.IsEmpty)
            {
                Clear();
                return;
            }

            _backgroundSprite.color = Color.white;
            _suffix = string.Empty;

            // The count is a byte, so at most 255. For example, 150 is shown as "99+".
            if (count > 99)
            {
                count = 99;
                _suffix = "+";
            }

            SetCount(count);
            // The slot's damage value is passed as the icon metadata, and its RGB value as the
            // flat-icon colour.
            Initialize(_inventorySlot.ItemStack.Item, _inventorySlot.ItemStack.ItemDamage, alpha,
                       _inventorySlot.ItemStack.RGB);
            _progressSprite.SetAnchor((Transform)null);
            _durabilitySprite.SetAnchor((Transform)null);
            RefreshDurability();
        }

        private void OnClicked()
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // check and call cannot null it.
            Action<IToolButton> action = Clicked;
            if (action != null) action(this);
        }

        private void OnLongPress()
        {
            Action<IToolButton> action = LongPress;
            if (action != null) action(this);
        }

        private void OnPressed(float progress)
        {
            Action<IToolButton, float> action = Pressed;
            if (action != null) action(this, progress);
        }

        private void RefreshDurability()
        {
            if (ItemStack.IsEmpty)
            {
                return;
            }

            if (ItemStack.IsItemDamaged)
            {
                if (!_durabilitySprite.gameObject.activeSelf)
                {
                    _durabilitySprite.gameObject.SetActive(true);
                }

                // The bar shows the fraction of durability left. With max 100, damage 85 gives
                // 0.15, so the bar is red at 15% width; damage 60 gives 0.4, which is yellow;
                // values of 0.5 or more are green.
                float value = (ItemStack.MaxDurability - ItemStack.ItemDamage) /
                              (float)ItemStack.MaxDurability;
                _durabilitySprite.SetVector2Scale(_initialDurabilitySpriteWidth * value,
                                                  _durabilitySprite.height);
                _durabilitySprite.color = value < 0.2 ? Color.red : value < 0.5 ? Color.yellow : Color.green;
            }
            else
            {
                _durabilitySprite.gameObject.SetActive(false);
            }
        }
    }
}
