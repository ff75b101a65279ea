/*
 * Dialog window whose negative button anchors are set from whether the creative button is enabled.
 */
using System;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Game.Survival
{
   public interface IDieWindowView : IDialogWindowView
   {
      void SetNegativeButtonAnchors(Boolean enableCreativeButton);
   }
}
