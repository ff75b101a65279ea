/*
 * A colour-striped drop-down whose button also shows an icon. Update sets that icon's sprite, then
 * runs the shared update, which sets the label, closes the list and selects the item.
 */
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector.Impl;
using Zenjector;

namespace Planet.View.Shared.DropDown
{
    public class IconDropDown<T> : ColorDropDown<T>
    {
        #region --Fields--

        [Specify("Icon")]
        private UISprite _icon;

        #endregion
        #region --Constructors--

        public IconDropDown(TestableGameObject obj) : base(obj)
        {
        }

        #endregion

        #region --Methods--

        public void Update(T model, string sprite, string name)
        {
            _icon.spriteName = sprite;
            Update(model, name);
        }

        #endregion
    }
}
