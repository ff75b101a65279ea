/*
 * Contract for a pooled, runtime-instantiated list item. It carries an untyped value read back
 * through GetValue<T>, and exposes a click event, its size, and placement before or after another
 * item.
 */
using System;
using Planet.Enums.View;
using Planet.Tools.Pool;
using Zenjector.Interface;

namespace Planet.View.Game.Shared.ListItem
{
   public interface IListItem : IPoolable, IRuntimeInstantiatedItem
   {
      event Action<IListItem> Clicked;

      Int32 Height { get; }
      UIWidget Widget { get; }
      Int32 Width { get; }
      T GetValue<T>();
      /// <summary>
      /// itemsWidth defaults to Int32.MinValue when not passed.
      /// </summary>
      void Initialize(ITransform parent, String name, String text, Object value, FontType fontType, UIScrollView uiScrollView, Int32 itemsWidth = Int32.MinValue);
      void SetAfter(IListItem lastItem);
      void SetBefore(IListItem lastItem);
      void SetValue(Object value);
      void SetWidth(Int32 itemsWidth);
   }
}
