/*
 * Base for UI views that wrap a game object. The constructor hides the object, applies the current
 * label font and subscribes to language changes. Show and Close toggle Enabled and raise
 * StateChanged, and Release unsubscribes, clears the event handlers and destroys the object.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View {
    public abstract class View : TestableComponent, IView {
        private readonly Transform _transform;
        private string _currentLanguageCode;
        private int _appliedDepthAdjustment;

        protected View(TestableGameObject obj, ILocalizationService localizationService) : base(obj) {
            LocalizationService = localizationService;
            LocalizationService.LocalizationChanged += LocalizationServiceOnLocalizationChanged;
            _transform = obj.Transform.Transform;
            _transform.localScale = Vector3.one;
            _transform.ChangeLabelFont(LocalizationService.LabelFont);
            Obj.SetActive(false);
        }

        public event Action Destroyed;
        public event Action<bool> StateChanged;

        public bool IsShown {
            get { return Obj.activeSelf; }
        }

        public ILocalizationService LocalizationService { get; }

        public virtual System.Collections.Generic.IList<IReleasable> Release() {
            Destroyed = null;
            StateChanged = null;

            LocalizationService.LocalizationChanged -= LocalizationServiceOnLocalizationChanged;
            Obj.Destroy();
            return new List<IReleasable>();
        }

        public override void OnDestroy() {
            OnDestroyed();
            base.OnDestroy();
        }

        public virtual void Close() {
            if (!Enabled) {
                return;
            }

            Enabled = false;
            OnStateChanged(false);
        }

        public virtual void Show() {
            if (Enabled) {
                return;
            }

            Enabled = true;
            
            // Text is refreshed on Show only when the language has changed since the view last
            // applied it. The first Show refreshes whenever the current language is not null,
            // because the stored code starts as null.
            if (_currentLanguageCode != LangResources.CurrentLanguage) {
                _currentLanguageCode = LangResources.CurrentLanguage;
                UpdateLocalization();
            }
            OnStateChanged(true);
        }

        /// <summary>
        /// Each z level adds 100 to every widget depth, so layers stay apart while a view uses
        /// fewer than 100 depths. Depths are offset from their original values, so showing again does not shift them further.
        /// </summary>
        public virtual void Show(int zIndex) {
            Show();

            // For example, Show(2) adds 200 to every depth and records 200; a later Show(1) adds
            // 100 − 200 = −100, leaving depths 100 above their originals.
            AdjustDepth(zIndex * 100 - _appliedDepthAdjustment);
            _appliedDepthAdjustment = zIndex * 100;
        }

        /// <summary>
        /// Runs on every language change, whether the view is shown or not. _currentLanguageCode is
        /// not updated here, so the next Show may call UpdateLocalization again.
        /// </summary>
        private void LocalizationServiceOnLocalizationChanged() {
            _transform.ChangeLabelFont(LocalizationService.LabelFont);
            UpdateLocalization();
        }

        protected void AdjustDepth(int adjustment) {
            // Includes inactive children, so widgets that are hidden at the time are shifted too
            // and stay in step with the rest.
            var baseWidgets = ((UnityGameObject)Obj).obj.gameObject.GetComponentsInChildren<UIWidget>(true);

            for (int j = 0, len = baseWidgets.Length; j < len; j++) {
                baseWidgets[j].depth += adjustment;
            }
        }

        protected void OnDestroyed() {
            Destroyed?.Invoke();
        }

        protected virtual void OnStateChanged(bool obj) {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            Action<bool> handler = StateChanged;
            handler?.Invoke(obj);
        }

        protected virtual void UpdateLocalization() {

        }
    }
}
