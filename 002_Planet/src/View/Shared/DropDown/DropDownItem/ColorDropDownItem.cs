/*
 * Lets a drop-down item switch its background between a fixed light grey and the dark colour the
 * prefab had when it was built. ColorDropDown uses this to stripe rows.
 */
using Zenjector;
using Zenjector.Impl;
using Planet.Service.Localization;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    abstract class ColorDropDownItem<T> : DropDownItem<T>, IColorDropDownItem<T>
    {
        #region --Fields--

        private readonly UnityEngine.Color _darkColor;

        private readonly UnityEngine.Color _lightColor = new UnityEngine.Color(0.4f, 0.4f, 0.4f);

        #endregion

        #region --Constructors--

        protected ColorDropDownItem(TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
            // The base constructor has already bound the background sprite, so its current colour
            // is captured here as the dark tone.
            _darkColor = BackgroundColor;
        }

        #endregion

        #region --Implementation of IColorDropDownItem<T>--

        public virtual void SetBackgroundColor(bool isLight)
        {
            BackgroundColor = isLight ? _lightColor : _darkColor;
        }

        #endregion

    }
}
