/*
 * Adds an icon sprite to colour-switching drop-down items. Its Initialize sets up the model and
 * name first, then picks the icon by sprite name, and subclasses can reach the sprite through
 * Icon.
 */
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    abstract class IconDropDownItem<T> : ColorDropDownItem<T>, IIconDropDownItem<T>
    {
        #region --Fields--

        [Specify("Icon")]
        private UISprite _icon;

        protected UISprite Icon
        {
            get { return _icon; }
        }

        #endregion
        #region --Constructors--

        protected IconDropDownItem(TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
        }

        #endregion
        #region --Methods--

        public virtual void Initialize(ITransform parent, T model, string name, string spriteName)
        {
            Initialize(parent, model, name);
            _icon.spriteName = spriteName;
        }

        #endregion
    }
}
