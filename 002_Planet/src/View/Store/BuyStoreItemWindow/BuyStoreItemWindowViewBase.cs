/*
 * Shared base for the store purchase dialogs. It fills the price label and the dialog's title and
 * Buy and Close buttons from a product, and initializes a lazily specified tool icon.
 * ShowInventoryItemIcon chains the two virtual steps, so a subclass's overrides of SetParameters
 * and SetToolIcon take part in it.
 */
using Planet.Model.Store;
using Planet.Service.Localization;
using Planet.View.Shared.ToolButton;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using static Planet.Enums.LangResources.Store;
using static Planet.Enums.LangResources.Windows;

namespace Planet.View.Store.BuyStoreItemWindow
{
    internal abstract class BuyStoreItemWindowViewBase : DialogWindowView
    {
        [Specify]
        protected override UISprite Background { get; set; }
        [Specify("InnerBackground/PriceLabel")]
        protected UILabel PriceLabel { get; set; }
        [Specify("InnerBackground/ToolIcon", CreateIfMissing = true)]
        protected ILazySpecify<ISpecifyToolIcon> ToolIcon { get; set; }

        protected BuyStoreItemWindowViewBase(Zenjector.TestableGameObject obj, IUIRootInheritor inheritor, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
        }

        protected virtual void SetParameters(IProductStoreItem productStoreItem)
        {
            PriceLabel.text = productStoreItem.PriceString;
            // Calls the DialogWindowView overload with the product name as title, null as second
            // argument, and the Buy and Close resources.
            SetParameters(productStoreItem.Name, null, Buy, Planet.Enums.LangResources.Windows.Close);
        }

        protected virtual void SetToolIcon(IInventoryProductStoreItem iconItem)
        {
            // Reads the icon through Value and passes it the store entry's item and its metadata.
            ToolIcon.Value.Initialize(iconItem.Item, iconItem.MetaData);
        }

        protected void ShowInventoryItemIcon(IInventoryProductStoreItem item)
        {
            SetParameters(item);
            SetToolIcon(item);
        }
    }
}
