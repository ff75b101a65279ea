/*
 * Base for modal windows built on an offsettable view. It binds a negative button, a title label
 * and a blocking collider from the window object. It routes the negative button to the escape
 * handling and moves the window vertically when an offset is applied. Subclasses fill the title
 * and button text through SetParameters, and each Show resets the buttons to Normal.
 */
using System.Collections.Generic;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using Planet.Ads;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.Windows
{
    public abstract class ModalView : OffsettableView, IModalView
    {
        /// <summary>
        /// Fields marked Specify are bound to named children of the window object, and the
        /// constructor body already uses them, so they are expected to be filled by the time it
        /// runs.
        /// </summary>
        [Specify("NegativeButton")] private UIButtonAdv _negativeButton;
        [Specify("WindowLabel")] private UILabel _windowLabel;

        [Specify("BlockingCollider")] protected UIWidget BlockingCollider;

        public UIButtonAdv NegativeButton
        {
            get { return _negativeButton; }
        }


        protected UILabel WindowLabel
        {
            get { return _windowLabel; }
        }

        protected ModalView(Zenjector.TestableGameObject obj, IUIRootInheritor uiRoot, ILocalizationService localizationService) : base(obj, localizationService)
        {
            // A click on the negative button acts like pressing escape, unless a subclass
            // overrides NegativeButtonOnClicked.
            _negativeButton.Clicked += NegativeButtonOnClicked;
            BlockingCollider.SetAnchor(uiRoot.Transform);
        }

        #region IModalView Members

        public Vector3 Position
        {
            get { return Obj.Transform.LocalPosition; }
            set { Obj.Transform.LocalPosition = value; }
        }

        public virtual void ResetButtonsState()
        {
            NegativeButton.SetState(UIButtonColor.State.Normal, false);
        }

        public override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            base.SetOffset(offset, offsetDirection);

            // The new y is half the offset, negative for Top, while x and z are kept: an offset of
            // 100 with Top gives y = -50, and with any other direction y = 50.
            Position = new Vector3(
                Obj.Transform.LocalPosition.x,
                (offsetDirection == OffsetDirection.Top ? -1 : 1)*offset*0.5f,
                Obj.Transform.LocalPosition.z);
        }

        #endregion

        public override void Show()
        {
            base.Show();
            ResetButtonsState();
        }

        protected virtual void NegativeButtonOnClicked()
        {
            OnEscapePressed();
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return null;
        }


        protected void SetParameters(string windowName, string buttonText = null)
        {
            WindowLabel.text = windowName;

            // The button label is optional, so without it only the title is set; a null buttonText
            // falls back to the Ok string.
            if (_negativeButton.Label != null)
            {
                _negativeButton.Label.text = buttonText ?? Planet.Enums.LangResources.Windows.Ok;
            }
        }
    }
}
