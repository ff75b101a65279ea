/*
 * Generic releasable items list that holds a list window view model and raises all-items-loaded
 * and item click events.
 */
using System;
using Planet.View.Game.Shared.ListItem;
using Planet.Model.View.Game.Windows.ListWindows;
using Zenjector.Interface;

namespace Planet.View.Game.Windows.ListWindows.ItemsList
{
   public interface IItemsList<TItem, TModel> : ITestableComponent, IReleasable where TItem : IListItem where TModel : IListWindowViewModel
   {
      event Action AllItemsLoaded;
      event Action<TItem> Clicked;

      TModel Model { get; }
      /// <summary>
      /// resetPosition defaults to true, as in the list window's Initialize.
      /// </summary>
      void SetModel(TModel viewModel, Boolean resetPosition = true);
      void PutAll();
      void Refresh();
      void ResetModel();
      void ResetPosition();
   }
}
