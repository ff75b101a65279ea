/*
 * List item for an achievement group with select and deselect calls and an Initialize overload
 * that adds a completed flag; itemsWidth defaults to Int32.MinValue.
 */
using System;
using Planet.Enums.View;
using Planet.Tools.Pool;
using Planet.View.Game.Shared.ListItem;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.Achievements
{
   public interface IAchievementGroupListItem : IListItem
   {
      void Select();
      void Deselect();
      void Initialize(ITransform parent, String name, String text, Boolean completed, Object value, FontType fontType, UIScrollView uiScrollView, Int32 itemsWidth = Int32.MinValue);
   }
}
