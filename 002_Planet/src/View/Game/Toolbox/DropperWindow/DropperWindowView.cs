/*
 * Dropper inventory window. It inherits the dispenser window, including its nine-slot size, and
 * changes only the prefab it loads, the tile-entity model and the title.
 */
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.DropperWindow
{
    internal class DropperWindowView : DispenserWindow.DispenserWindowView, IDropperWindowView
    {
        public DropperWindowView(
            [Resource("Prefabs/View/Game/Toolbox/ChestWindow", Name = "DropperWindow", ScenePath = "UIRoot/Game/Toolbox")]Zenjector.TestableGameObject obj,
            IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory,
            IPoolableFactory<IAnimatedIconContainer> animatedIconContainerFactory, ILocalizationService localizationService, IItemStackFactory itemStackFactory)
            : base(obj, uiRoot, hotbarView, toolButtonFactory, animatedIconContainerFactory, localizationService, itemStackFactory) { }

        /// <summary>
        /// Overrides the dispenser's factory, so the inherited slot handling works on a
        /// DropperTileEntity instead.
        /// </summary>
        protected override Model.Entity.TileEntity.ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory)
        {
            return new Model.Entity.TileEntity.DropperTileEntity(itemStackFactory);
        }

        protected override void UpdateLocalization()
        {
            base.UpdateLocalization();
            // Overwrites the dispenser title set by the base call, assigning the resource value as
            // is rather than looking it up through LanguageWrapper.
            Label.text = Planet.Enums.LangResources.Blocks.Dropper;
        }
    }
}
