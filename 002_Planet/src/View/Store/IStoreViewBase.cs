/*
 * Interactable base shared by store views, with a buy-pack event, a label animation that enlarges
 * or not, and calls to show and hide a spinner.
 */
using System;
using Zenjector.Interface;

namespace Planet.View.Store
{
    public interface IStoreViewBase : IInteractableView
	{
		event Action BuyPackButtonClicked;

		void AnimateLabel(bool enlarge);
		void HideSpinner();
		void ShowSpinner();
    }
}
