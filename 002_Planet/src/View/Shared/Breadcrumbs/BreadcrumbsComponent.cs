/*
 * Builds a horizontal breadcrumb trail inside a scroll view. SetModel returns all pooled steps,
 * then creates one step per model item. Each step is chained to the previous one so it lays out to
 * its right, and any step's click is forwarded through Clicked. SetAnchor parents the component
 * and anchors its widget, returning that widget.
 */
using System;
using Planet.Model.View.Breadcrumbs;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Breadcrumbs
{
    internal sealed class BreadcrumbsComponent<T> : TestableComponent, IBreadcrumbsComponent<T>
    {
        #region Fields

        [Specify("ScrollView")]
        private readonly UIScrollView _scrollView;
        [Specify] private readonly UIWidget _widget;
        private readonly IPoolableFactory<IBreadcrumbsStep<T>> _stepsFactory;

        #endregion

        #region Events

        public event Action<BreadcrumbsStepViewModel<T>> Clicked;

        #endregion

        #region Constructors

        public BreadcrumbsComponent([Resource("Prefabs/View/Shared/Breadcrumbs/Breadcrumbs")] TestableGameObject obj, IPoolableFactory<IBreadcrumbsStep<T>> stepsFactory) : base(obj)
        {
            _stepsFactory = stepsFactory;
        }

        #endregion

        #region Public Methods

        public UIWidget SetAnchor(UIWidget anchor, ITransform parent)
        {
            this.SetParentTransform(parent);
            this.SetLocalPositionZ(-100);

            _widget.SetAnchor(anchor.cachedTransform);

            return _widget;
        }

        public void SetModel(BreadcrumbsViewModel<T> model)
        {
            // Returning every step first means a new model fully replaces the old trail instead of
            // appending to it.
            _stepsFactory.PutAll();

            IBreadcrumbsStep<T> previousStep = null;
            for (var i = 0; i < model.Items.Count; i++)
            {
                var step = _stepsFactory.Create();
                // Only the final item, and only when the model is flagged IsLast, gets the end
                // styling. For example, with IsLast false and three items, no step is styled as
                // last.
                var isLast = model.IsLast && i == model.Items.Count - 1;
                step.Initialize(model.Items[i], model.Items[i].Name, _scrollView, previousStep, isLast);
                step.Clicked += StepOnClicked;
                previousStep = step;
            }

            // Pivots right when the content is at least as wide as the widget, so the rightmost
            // steps stay in view. Narrower content pivots left. The delayed reset then applies the
            // new bounds.
            _scrollView.contentPivot = NGUIMath.CalculateRelativeWidgetBounds(_scrollView.transform).size.x >= _widget.width ? UIWidget.Pivot.Right : UIWidget.Pivot.Left;
            _scrollView.ResetUpdateDelayed();
        }

        #endregion

        #region Event Handlers

        private void StepOnClicked(BreadcrumbsStepViewModel<T> model)
        {
            OnClicked(model);
        }

        #endregion

        #region Virtual Methods

        private void OnClicked(BreadcrumbsStepViewModel<T> model)
        {
            Clicked?.Invoke(model);
        }

        #endregion
    }
}
