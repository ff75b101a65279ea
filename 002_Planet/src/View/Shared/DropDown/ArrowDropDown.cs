/*
 * Adds an arrow sprite to the colour-striped drop-down. The arrow is flipped vertically while the
 * item list is open and is reset when the list closes, so it always tracks the open or closed
 * state.
 */
using Zenjector.Impl;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector;

namespace Planet.View.Shared.DropDown
{
    class ArrowDropDown<T> : ColorDropDown<T>
    {
        #region --Fields--

        [Specify("Arrow")]
        private UISprite _arrowSprite;

        #endregion

        #region --Constructors--

        public ArrowDropDown(TestableGameObject obj) : base(obj)
        {
        }

        #endregion

        #region --Overriden Methods of DropDown--

        protected override void SetDropDownState(bool value)
        {
            base.SetDropDownState(value);
            // This runs even when the base call returned early because the state was unchanged,
            // which only re-applies the same flip.
            _arrowSprite.flip = value ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;
        }

        #endregion

    }
}
