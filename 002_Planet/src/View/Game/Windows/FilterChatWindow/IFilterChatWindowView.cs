/*
 * Offsettable chat filter window exposing its items transform and a WindowButtonType result.
 */
using Planet.Enums.View;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.FilterChatWindow
{
   internal interface IFilterChatWindowView : IOffsettableView
   {
      ITransform ItemsTransform { get; }
      WindowButtonType Result { get; }
   }
}
