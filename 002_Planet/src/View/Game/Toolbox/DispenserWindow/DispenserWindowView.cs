/*
 * Dispenser inventory window. It reuses the chest window's behaviour with a nine-slot inventory, a
 * DispenserTileEntity model and the dispenser block name as its title.
 */
using Planet.Model.Map.Item;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.Factory;
using Planet.View.Game.HotbarView;
using Planet.View.Game.Toolbox.ChestWindow;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Zenjector.Module;

namespace Planet.View.Game.Toolbox.DispenserWindow
{
    internal class DispenserWindowView : ChestWindowView, IDispenserWindowView
    {
        /// <summary>
        /// Fixes the window's tile-entity inventory at nine slots, and DropperWindowView inherits
        /// this value unchanged.
        /// </summary>
        protected override int TileEntityInventorySize
        {
            get { return 9; }
        }

        public DispenserWindowView(
            [Resource("Prefabs/View/Game/Toolbox/ChestWindow", Name = "DispenserWindow", ScenePath = "UIRoot/Game/Toolbox")]Zenjector.TestableGameObject obj,
            IUIRootInheritor uiRoot, IHotbarView hotbarView, IToolButtonFactory toolButtonFactory,
            IPoolableFactory<IAnimatedIconContainer> animatedIconContainerFactory, ILocalizationService localizationService, IItemStackFactory itemStackFactory)
            : base(obj, uiRoot, hotbarView, toolButtonFactory, animatedIconContainerFactory, localizationService, itemStackFactory) { }

        /// <summary>
        /// Replaces the chest model, so slot operations in the base window act on a dispenser
        /// entity.
        /// </summary>
        protected override Model.Entity.TileEntity.ITileEntity CreateTileEntity(IItemStackFactory itemStackFactory)
        {
            return new Model.Entity.TileEntity.DispenserTileEntity(itemStackFactory);
        }

        protected override void UpdateLocalization()
        {
            base.UpdateLocalization();
            // Runs after the base call, so the dispenser name from the Blocks section replaces
            // whatever title the base set.
            Label.text = LanguageWrapper.Get(Planet.Enums.LangResources.Blocks.Dispenser, "Blocks");
        }
    }
}
