/*
 * Drop-down of skin packs whose header shows the chosen pack's sprite and name, and whose arrow
 * sprite flips vertically when the drop-down state is set to true.
 */
using Planet.Model.Store;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Store.SkinList.SkinListDropDown
{
    internal class SkinListDropDown : IconDropDown<IProductStoreItem>
    {
        [Specify("Arrow")]
        private UISprite _arrowSprite;

        public SkinListDropDown(TestableGameObject obj)
            : base(obj)
        {
        }

        public void Update(IProductStoreItem model)
        {
            Update(model, model.Sprite, model.Name);
        }

        protected override void SetDropDownState(bool value)
        {
            base.SetDropDownState(value);
            // True flips the arrow vertically, and false restores it.
            _arrowSprite.flip = value ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
        }
    }
}
