/*
 * Adds a positive button to the message window and reports how the window closed through Closed
 * with a button type. Clicking the positive button or pressing Return reports Positive. Escape, or
 * a click on the blocking collider while CloseByOutsideClick is set, reports Negative. Every close
 * turns CloseByOutsideClick back on, so a subclass that wants it off has to set it again each time
 * it shows the window.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.Windows.MessageWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.DialogWindow
{
#pragma warning disable 0649

    public class DialogWindowView : MessageWindowView, IDialogWindowView
    {
        public DialogWindowView(
            [Resource("Prefabs/View/Shared/Windows/DialogWindow", ScenePath = "UIRoot/ModalWindowsPanel")]TestableGameObject obj,
            IUIRootInheritor inheritor,
            ILocalizationService localizationService
        )
            : base(obj, inheritor, localizationService)
        {
            // Clicks on the blocking collider follow the Escape path, so they also run the base
            // escape handling before Negative is reported.
            UIEventListener.Get(BlockingCollider.gameObject).onClick += go => BlockingColliderOnClick();
            PositiveButton.Clicked += PositiveButtonOnClick;
            CloseByOutsideClick = true;             
        }

        public event Action<WindowButtonType> Closed;

        [Specify("PositiveButton")]
        protected UIButtonAdv PositiveButton;
        
        public bool CloseByOutsideClick { get; set; }

        /// <summary>
        /// A null button text falls back to the localized Ok for the positive button and Cancel for
        /// the negative one.
        /// </summary>
        public void SetParameters(string windowName, string messageText, string positiveButton = null, string negativeButton = null)
        {
            PositiveButton.Label.text = positiveButton ?? LangResources.Windows.Ok;
            base.SetParameters(windowName, messageText, negativeButton ?? LangResources.Windows.Cancel);
        }

        public override void ResetButtonsState()
        {
            PositiveButton.SetState(UIButtonColor.State.Normal, false);
            base.ResetButtonsState();
        }

        private void BlockingColliderOnClick()
        {
            if (!CloseByOutsideClick)
                return;
            OnEscapePressed();
        }

        /// <summary>
        /// Turns outside-click closing back on before raising Closed, so a handler that reopens the
        /// window starts with the default.
        /// </summary>
        protected virtual void OnClosed(WindowButtonType result)
        {
            CloseByOutsideClick = true;
            if(Closed != null)
                Closed(result);
        }

        protected override void OnEscapePressed()
        {
            base.OnEscapePressed();

            OnClosed(WindowButtonType.Negative);
        }

        /// <summary>
        /// Return is handled as a positive click before the base key handling runs.
        /// </summary>
        protected override void OnKeyPressed(KeyCode keyCode)
        {
            if (keyCode == KeyCode.Return)
            {
                InputOnReturnKeyPressed();
            }
            base.OnKeyPressed(keyCode);
        }

        protected virtual void InputOnReturnKeyPressed()
        {
            PositiveButtonOnClick();
        }


        protected virtual void PositiveButtonOnClick()
        {
            OnClosed(WindowButtonType.Positive);
        }
    }
}
