/*
 * Pooled, runtime-created drop-down entry that carries a model of type T. Initialize places it
 * under a parent with a name and an optional label color. The entry exposes its height, background
 * color, disabled and selected state, and raises its model when clicked.
 */
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    public interface IDropDownItem<T> : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<T> Clicked;

        Color BackgroundColor { get; }
        bool Disabled { get; set; }
        int Height { get; }
        T Model { get; }
        bool Selected { get; set; }

        /// <summary>
        /// labelColor defaults to null, so a caller can leave the label color unset.
        /// </summary>
        void Initialize(ITransform parent, T model, string name, Color? labelColor = null);
        void SetAnchor(Transform target);
        void SetWidth(int width);
    }
}
