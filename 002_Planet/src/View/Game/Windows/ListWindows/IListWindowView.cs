/*
 * Generic list window bound to a view model type constrained to IListWindowViewModel, with an
 * action button event.
 */
using System;
using Planet.Model.View.Game.Windows.ListWindows;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.ListWindows
{
   public interface IListWindowView<TModel> : IOffsettableView where TModel : IListWindowViewModel
   {
      event Action ActionButtonClicked;
      /// <summary>
      /// resetPosition defaults to true.
      /// </summary>
      void Initialize(TModel viewModel, Boolean resetPosition = true);
      void Refresh();
      void ResetPosition();
   }
}
