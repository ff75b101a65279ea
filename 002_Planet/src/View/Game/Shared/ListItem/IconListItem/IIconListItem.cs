/*
 * List item that also takes the name of an icon sprite.
 */
using System;

namespace Planet.View.Game.Shared.ListItem.IconListItem
{
   public interface IIconListItem : IListItem
   {
      void SetIconSpriteName(String value);
   }
}
