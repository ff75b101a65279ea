/*
 * Colour drop-down entry for product store items. Initialize places it under a parent, and
 * purchasedAmount and count both default to -1.
 */
using Planet.Model.Store;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector.Interface;

namespace Planet.View.Store.SkinList.SkinListDropDown.SkinListDropDownItem
{
	public interface ISkinListDropDownItem : IColorDropDownItem<IProductStoreItem>
	{
		void Initialize(ITransform parent, IProductStoreItem model, int purchasedAmount = -1, int count = -1);
    }
}
