/*
 * A pooled on-screen chat or event message line. Initialize lays out the main label, with an
 * optional prefix sprite or a right-hand label with a murdered sprite, and fits the label to a
 * width within a line limit. It also sizes the click collider. SetAfter stacks a message next to a
 * previous one using both heights. Cache runs a callback after a delay through a lazily created
 * launcher. Clicking the label raises Clicked with this message.
 */
using System;
using UnityEngine;
using Zenjector.Interface;
using Zenjector.Impl;
using Planet.Controller;
using Planet.Enums;
using Zenjector.Module;
using Planet.Model.Network.Multiplayer;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.Tools.Extensions;
using Planet.View.Game.Shared;
using Planet.Tools.Pool;
using Zenjector;

namespace Planet.View.Shared.OnScreenMessage
{
    public class OnScreenMessage : RuntimeInstantiatedItem, IOnScreenMessage
    {
        #region --Fields--

        [Specify("BackgroundSprite")]
        private UISprite _background;

        [Specify("TextLabel")]
        private UILabel _label;

        [Specify("TextLabelRight")]
        private UILabel _labelRight;

        [Specify("Sprite")]
        private UISprite _prefixSprite;

        [Specify("SpriteMurdered")]
        private UISprite _spriteMurdered;

        /// <summary>
        /// The label is measured at LabelHeight, and each shown line adds LabelHeight to its
        /// height.
        /// </summary>
        public const int BackgroundHeight = 22;
        public const int LabelHeight = 18;

        private readonly IGenericFactory<IDelayedStartLauncher> _factory;

        private IDelayedStartLauncher _delayedStartLauncher;
        #endregion

        #region --Properties--

        /// <summary>
        /// The launcher is created on first use and then reused, so Cache and
        /// StopAllDelayedInvocations work on the same instance.
        /// </summary>
        private IDelayedStartLauncher DelayedStartLauncher
        {
            get { return _delayedStartLauncher ?? (_delayedStartLauncher = _factory.Create()); }
        }

        #endregion

        #region --Events--

        public event Action<IOnScreenMessage> Clicked;

        #endregion

        #region --Implementation of IOnScreenMessage--

        public EnemyInfo Author { get; set; }

        public ITransform CachedTransform { get; private set; }

        public int Height
        {
            // With the background on, Height is the background height. Without it, Height is the
            // label's printed height.
            get { return _background.enabled ? _background.height : (int) _label.printedSize.y; }
        }

        public int Id { get; protected set; }

        public UIWidget.Pivot Pivot
        {
            get { return _label.pivot; }
            set { _label.pivot = value; }
        }

        public string Text
        {
            get { return _label.text; }
            set { _label.text = value; }
        }

        public void Cache(Action<IOnScreenMessage> cacheChatMessage, int delay)
        {
            DelayedStartLauncher.PerformAction(() => { cacheChatMessage(this); }, delay, true);
        }

        /// <summary>
        /// The object name is the id padded to seven digits, so id 42 becomes "0000042". _maxLines
        /// must be set before the CalculateSize calls below.
        /// </summary>
        public void Initialize(string mainMessage, int id, bool isEnabled, UnityEngine.Color color, UIWidget.Pivot pivot,int messageWith, int maxLines,
                               ITransform parentTransform, string rightLabelText = null, bool withBackground = false, int collidersWidth = 0, MessageSpriteType messageSpriteType = MessageSpriteType.None)
        {
            Initialize(parentTransform, id.ToString("0000000"));
            Id = id;
            _maxLines = maxLines;
            Pivot = pivot;
            _label.color = color;
            _label.overflowMethod = UILabel.Overflow.ResizeFreely;
            _label.fontSize = LabelHeight;
            _label.height = LabelHeight;

            if (withBackground)
            {
                // The prefix sprite is moved to the left edge of a centred message. For example,
                // width 300 with a 16-wide sprite gives x = -142.
                _prefixSprite.SetLocalPosition(new UnityEngine.Vector3(-(messageWith - _prefixSprite.width) * 0.5f, _prefixSprite.transform.localPosition.y, _prefixSprite.transform.localPosition.z));
                _background.pivot = pivot;
            }
            _background.enabled = withBackground;
            Text = mainMessage;
            
            // With no sprite type, the label takes the full width. Otherwise a sprite is shown:
            // without right text, the label is shifted past the prefix sprite. With right text,
            // the label and the right label share the width and the murdered sprite is shown.
            if (messageSpriteType == MessageSpriteType.None)
            {
                _prefixSprite.enabled = false;
                _labelRight.enabled = false;
                _spriteMurdered.enabled = false;
                _label.SetLocalPosition(UnityEngine.Vector2.zero);
                CalculateSize(_label, messageWith);
                _label.width = messageWith;
            }
            else
            {
                _label.maxLineCount = _maxLines;
                _label.overflowMethod = _maxLines > 1 ? UILabel.Overflow.ResizeHeight : UILabel.Overflow.ShrinkContent;
                // The offset is the sprite width plus a 4-unit gap. For a 16-wide sprite this
                // gives 20, so a 300 width leaves 280 for the label.
                var prefixSpriteOffset = _prefixSprite.width + 4;
                _prefixSprite.spriteName = messageSpriteType.ToString().ToLower();
                if (string.IsNullOrEmpty(rightLabelText))
                {
                    _prefixSprite.enabled = true;
                    _spriteMurdered.enabled = false;
                    _labelRight.enabled = false;
                    CalculateSize(_label, messageWith - prefixSpriteOffset);
                    _label.SetLocalPosition(new UnityEngine.Vector2(prefixSpriteOffset,0));
                    _label.width = messageWith - prefixSpriteOffset;
                }
                else
                {
                    _labelRight.text = rightLabelText;
                    _prefixSprite.enabled = false;
                    _label.SetLocalPosition(UnityEngine.Vector2.zero);
                    _spriteMurdered.enabled = true;
                    _labelRight.enabled = true;
                    // Half of the remaining width goes to the left label. For example, (300 - 20)
                    // / 2 = 140.
                    CalculateSize(_label, (messageWith - prefixSpriteOffset) / 2);
                    _label.width = (messageWith - prefixSpriteOffset) / 2;
                    _labelRight.maxLineCount = maxLines;
                }
            }
            
            // The collider is sized last because it reads the label's printed height after layout.
            Enabled = isEnabled;
            SetColliderSize(collidersWidth);
        }

        /// <summary>
        /// The new Y is the previous Y plus half of both heights, pushed away from the origin in
        /// the direction of the previous Y's sign. For example, previous Y -30 with both heights 22
        /// gives -30 - 22 = -52.
        /// </summary>
        public void SetAfter(IOnScreenMessage onScreenMessage)
        {
            var vectorNow = CachedTransform.LocalPosition;
            var previousY = onScreenMessage.CachedTransform.LocalPosition.y;

            vectorNow.y = previousY + MathU.Sign(previousY) * (Height + onScreenMessage.Height) * 0.5f;
            CachedTransform.LocalPosition = vectorNow;
        }
        #region --Set-Get--

        /// <summary>
        /// The cast throws InvalidCastException if the label's collider is not a BoxCollider.
        /// Centring at width / 2 makes the box span 0 to width.
        /// </summary>
        public virtual void SetColliderWidth(float width)
        {
            var collider = (UnityEngine.BoxCollider) _label.GetComponent<UnityEngine.Collider>();
            collider.center = new UnityEngine.Vector2(width * 0.5f, collider.center.y);
            collider.size = new UnityEngine.Vector2(width, collider.size.y);
        }

        /// <summary>
        /// The right-hand label's right edge is pinned flush to the scroll view. Each call also
        /// adds another UIDragScrollView to the main label.
        /// </summary>
        public virtual void SetScrollView(UIScrollView scrollView)
        {
            _label.gameObject.AddComponent<UIDragScrollView>().scrollView = scrollView;

            var labelAnchors = _labelRight.GetAnchorsAdvanced();
            labelAnchors.Right = scrollView.transform;
            labelAnchors.RightAbsolute = 0;
            _labelRight.SetAnchorAdvanced(labelAnchors);
        }

        public void SetWidth(int width, int colliderWidth)
        {
            // Only plain messages are resized, because sprite layouts keep the widths set in
            // Initialize.
            if (_prefixSprite.enabled || _spriteMurdered.enabled) return;
            CalculateSize(_label, width);
            _label.width = width;
            SetColliderSize(colliderWidth);
        }

        #endregion

        public void StopAllDelayedInvocations()
        {
            DelayedStartLauncher.StopAll();
        }

        #endregion

        #region --IPoolable--

        public void OnGetFromPool()
        {
        }

        public void OnPutToPool()
        {
            Enabled = false;
        }

        #endregion

        #region --Methods--

        /// <summary>
        /// The text is first printed on one line at LabelHeight to measure it, and the line count
        /// is that width divided by the target width, rounded up and clamped between 1 and
        /// _maxLines. For example, 500 across 200 gives 3, or 2 when _maxLines is 2. ShrinkContent
        /// then fits the text into a box of LabelHeight times the line count.
        /// </summary>
        private void CalculateSize(UILabel uiLabel, int messageWith)
        {
            uiLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            uiLabel.fontSize = LabelHeight;
            uiLabel.height = LabelHeight;
            var lineCount = MathU.Clamp(MathU.CeilToInt(uiLabel.printedSize.x / messageWith), 1, _maxLines);
            uiLabel.maxLineCount = lineCount;
            uiLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            uiLabel.height = LabelHeight * lineCount;
            uiLabel.fontSize = 40;
        }

        private void LabelOnClick()
        {
            OnClick();
        }

        private void OnClick()
        {
            if (Clicked != null)
            {
                Clicked(this);
            }
        }

        /// <summary>
        /// The label's click listener is added once here, and CachedTransform is fixed to this
        /// object's transform.
        /// </summary>
        public OnScreenMessage([Resource("Prefabs/View/Shared/OnScreenMessage")] TestableGameObject obj, IGenericFactory<IDelayedStartLauncher> factory) : base(obj)
        {
            _factory = factory;
            CachedTransform = Obj.Transform;

            UIEventListener.Get(_label.gameObject).onClick += (go) => { LabelOnClick(); };
        }

        private int _maxLines;

        /// <summary>
        /// The box is as tall as the printed label and is centred at collidersWidth / 2, so it
        /// spans 0 to collidersWidth.
        /// </summary>
        private void SetColliderSize(int collidersWidth )
        {
            var box = _label.GetComponent<UnityEngine.BoxCollider>();

            box.size = new UnityEngine.Vector3(collidersWidth, _label.printedSize.y , box.size.z);

            box.center = new UnityEngine.Vector3(collidersWidth * 0.5f,0f, box.center.z);
        }
        #endregion
    }
}
