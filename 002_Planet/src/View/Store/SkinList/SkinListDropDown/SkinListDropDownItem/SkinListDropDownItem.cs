/*
 * Pooled entry in the skin-pack drop-down that can also show a purchase marker. It shows an icon
 * when purchasedAmount equals count, or a purchasedAmount/count label for other positive pairs.
 * Both markers are hidden whenever the entry is taken from the pool, so only Initialize turns one
 * on.
 */
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Store.SkinList.SkinListDropDown.SkinListDropDownItem
{
    internal class SkinListDropDownItem : IconDropDownItem<IProductStoreItem>, ISkinListDropDownItem
    {
        [Specify("PurchasedAmount")]
        private UILabel _purchasedAmount;
        [Specify("PurchasedIcon")]
        private UISprite _purchasedIcon;

        public SkinListDropDownItem([Resource("Prefabs/View/Store/SkinList/SkinListDropDownItem")] TestableGameObject obj,
            ILocalizationService localizationService)
            : base(obj, localizationService)
        {
        }

        public override void OnGetFromPool()
        {
            base.OnGetFromPool();

            _purchasedIcon.enabled = false;
            _purchasedAmount.enabled = false;
        }

        public void Initialize(ITransform parent, IProductStoreItem model, int purchasedAmount = -1, int count = -1)
        {
            Initialize(parent, model, model.Name, model.Sprite);

            // The -1 defaults, and zero, leave both markers hidden, because each value must be
            // positive.
            if(purchasedAmount > 0 && count > 0 )
            {
                if (purchasedAmount==count)
                {
                    _purchasedIcon.enabled = true;

                }
                else
                {
                    // With 3 and 5, the label reads "3/5".
                    _purchasedAmount.text = string.Format("{0}/{1}", purchasedAmount, count);
                    _purchasedAmount.enabled = true;
                }
            }
        }
    }
}
