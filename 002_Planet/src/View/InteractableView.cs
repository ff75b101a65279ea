/*
 * Adds Escape handling to a view. While the view is shown it listens to the Unity update event and
 * raises EscapePressed when the key is released; closing or releasing stops the listening, and
 * Release also drops all subscribers.
 */
using System;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenject;

namespace Planet.View {
    public abstract class InteractableView : View, IInteractableView {
        public event Action EscapePressed;

        [Inject]
        public IUnityEventService UnityEventService { get; set; }

        protected InteractableView(TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService) {
            
        }

        public override System.Collections.Generic.IList<IReleasable> Release() {
            UnityEventService.Update -= UnityEventServiceOnUpdate;
            EscapePressed = null;
            return base.Release();
        }

        public override void Close() {
            // Unsubscribes before the Enabled check, so the update handler is removed even when
            // the view is already closed.
            UnityEventService.Update -= UnityEventServiceOnUpdate;

            if (!Enabled) {
                return;
            }

            base.Close();
        }

        public override void Show() {
            if (Enabled) {
                return;
            }

            // Subscribing only after the Enabled check keeps repeated Show calls from adding the
            // handler twice.
            UnityEventService.Update += UnityEventServiceOnUpdate;

            base.Show();
        }

        private  void UnityEventServiceOnUpdate() {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                OnEscapePressed();
            }
        }

        protected virtual void OnEscapePressed() {
            EscapePressed?.Invoke();
        }

        protected virtual void OnKeyPressed(KeyCode keyCode) {
        }
    }
}
