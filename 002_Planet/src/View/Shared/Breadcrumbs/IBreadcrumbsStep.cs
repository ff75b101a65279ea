/*
 * One pooled breadcrumb step built from its step model inside a scroll view. It is linked to the
 * previous step, flagged when it is last, and raises its model on click.
 */
using System;
using Planet.Model.View.Breadcrumbs;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.Breadcrumbs
{
    internal interface IBreadcrumbsStep<T> : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<BreadcrumbsStepViewModel<T>> Clicked;

        void Initialize(BreadcrumbsStepViewModel<T> model, string name, UIScrollView scrollView, IBreadcrumbsStep<T> previousStep, bool isLast);
    }
}
