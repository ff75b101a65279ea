/*
 * Generic breadcrumbs trail that takes a whole model, anchors to a widget under a parent and
 * reports clicked steps by their model.
 */
using System;
using Planet.Model.View.Breadcrumbs;
using Zenjector.Interface;

namespace Planet.View.Shared.Breadcrumbs
{
    internal interface IBreadcrumbsComponent<T> : ITestableComponent
    {
        event Action<BreadcrumbsStepViewModel<T>> Clicked;

        UIWidget SetAnchor(UIWidget anchor, ITransform parent);
        void SetModel(BreadcrumbsViewModel<T> model);
    }
}
