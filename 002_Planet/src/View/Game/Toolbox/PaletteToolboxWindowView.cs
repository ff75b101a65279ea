/*
 * Toolbox window that embeds a Palette and re-raises its button events. The constructor hands the
 * factory to the palette before anything can add buttons. It also subscribes to the palette's
 * click and long press, which reach this class's events through the virtual On methods, so
 * subclasses can intercept them. Subclasses fill the palette through AddToolButtonsToPalette.
 * Release clears this window's events, adds the palette to the base release list and drops the
 * reference, so the palette is not used after release.
 */
#region Usings

using Planet.Controller;
using Planet.Model.Inventory;
using Planet.View.Factory;
using Planet.View.Shared.ToolButton;
using System;
using System.Collections.Generic;
using Planet.View.Game.HotbarView;
using Planet.View.UIRootInheritor;
using Planet.Service.Localization;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

#endregion Usings

namespace Planet.View.Game.Toolbox
{
    internal class PaletteToolboxWindowView : ToolboxWindowView, IPaletteToolboxWindowViewBase
    {
        [Specify("BackgroundInner/Palette", CreateIfMissing = true)]
        private Palette _palette;

        protected Palette Palette => _palette;

        public PaletteToolboxWindowView(TestableGameObject obj, IUIRootInheritor uiRoot, IHotbarView hotbarView,
                                        IToolButtonFactory toolButtonFactory, ILocalizationService localizationService)
            : base(obj, uiRoot, hotbarView, localizationService)
        {
            _palette.SetToolButtonFactory(toolButtonFactory);
            _palette.ToolButtonClicked += ToolButtonOnClicked;
            _palette.ToolButtonLongPressed += PaletteOnToolButtonLongPressed;
        }

        public event Action<IToolButton> ToolButtonClicked;

        public event Action<IToolButton> ToolButtonLongPressed;

        public override IList<IReleasable> Release()
        {
            ToolButtonClicked = null;
            ToolButtonLongPressed = null;

            var list = base.Release();
            list.Add(_palette);
            _palette = null;

            return list;
        }

        private void PaletteOnToolButtonLongPressed(IToolButton toolButton)
        {
            OnToolButtonLongPressed(toolButton);
        }

        private void ToolButtonOnClicked(IToolButton toolButton)
        {
            OnToolButtonClicked(toolButton);
        }

        protected void AddToolButtonsToPalette(IList<InventorySlot> inventorySlots, bool changeableInventorySlots)
        {
            _palette.AddButtons(inventorySlots, changeableInventorySlots);
        }

        protected virtual void OnToolButtonClicked(IToolButton obj)
        {
            ToolButtonClicked?.Invoke(obj);
        }

        protected virtual void OnToolButtonLongPressed(IToolButton toolButton)
        {
            ToolButtonLongPressed?.Invoke(toolButton);
        }
    }
}
