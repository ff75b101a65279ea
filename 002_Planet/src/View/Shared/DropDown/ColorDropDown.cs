/*
 * Extends the generic drop-down so that each item that supports background colouring gets
 * alternating light and dark rows, or all light rows in the alternative design.
 */
using Planet.Enums;
using Planet.Tools;
using Planet.View.Shared.DropDown.DropDownItem;
using Zenjector;

namespace Planet.View.Shared.DropDown
{
    public class ColorDropDown<T> : DropDown<T>
    {
        #region --Constructors--

        public ColorDropDown(TestableGameObject obj) : base(obj)
        {
        }

        #endregion

        #region --Overriden Methods of DropDown--

        protected override void InitializeItem(IDropDownItem<T> last, IDropDownItem<T> listDropDownItem,
                                               int index)
        {
            base.InitializeItem(last, listDropDownItem, index);
            var colorItem = listDropDownItem as IColorDropDownItem<T>;

            // Items that are not IColorDropDownItem are skipped by the null-conditional call.
            // Index 0 gives dark, 1 gives light, 2 gives dark, and so on, unless
            // Constants.IsAlternativeDesign makes every row light.
            colorItem?.SetBackgroundColor(index % 2 > 0 || Constants.IsAlternativeDesign);
        }

        #endregion
    }
}
