/*
 * Toolbox window for sign text, exposing the input field and the processed text.
 */
using Planet.Tools.NGUIExtensions;
using Zenjector.Interface;

namespace Planet.View.Game.Toolbox.SignWindow
{
   public interface ISignWindowView : IToolboxViewBase
   {
      UIInputAdvanced Input { get; }
      string ProcessedText { get; }
   }
}
