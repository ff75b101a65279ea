/*
 * Base for inventory windows: it listens to the view's tool-button click and long-press events and
 * re-raises them as its own events, while subclasses decide through InitializePalette how the
 * palette is filled. The re-raising goes through protected virtual methods, so a subclass can
 * intercept a click or long press before outside listeners see it.
 */
using System.Collections.Generic;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Game.Toolbox.InventoryWindowView;
using Planet.View;
using Planet.View.Game.Toolbox;
using Planet.View.Shared.ToolButton;
using Planet.Tools.Extensions;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.InventoryWindow
{
    public abstract class InventoryWindowController : ToolboxWindowController, IInventoryWindowController
    {
        public event System.Action<IToolButton> ToolButtonClicked;
        public event System.Action<IToolButton> ToolButtonLongPressed;
        private readonly IInventoryWindowView _view;

        protected InventoryWindowController(IViewStack viewStack, IInventoryWindowView view, IAdsToolsController adsToolsController) 
            : base(view, viewStack, adsToolsController)
        {
            _view = view;
            _view.ToolButtonClicked += ViewOnToolButtonClicked;
            _view.ToolButtonLongPressed += ViewOnToolButtonLongPressed;
        }

        public void ResetPosition()
        {
            _view.ResetPosition();
        }

        public override IList<IReleasable> Release()
        {
            ToolButtonClicked = null;
            // Click subscribers are dropped before the base release runs.
            return base.Release();
        }

        /// <summary>
        /// Each subclass builds the InventorySlot entries it hands to the view.
        /// </summary>
        public abstract void InitializePalette();

        private void ViewOnToolButtonClicked(IToolButton toolButton)
        {
            OnToolButtonClicked(toolButton);
        }
        
        private void ViewOnToolButtonLongPressed(IToolButton toolButton)
        {
            OnToolButtonLongPressed(toolButton);
        }

        protected virtual void OnToolButtonClicked (IToolButton toolButton)
        {
            // Copying the delegate to a local before the null check keeps an unsubscription
            // between the check and the call from causing a null call.
            var handler = ToolButtonClicked;
            if (handler != null)
            {
                handler.Invoke(toolButton);
            }
        }

        protected virtual void OnToolButtonLongPressed (IToolButton obj)
        {
            System.Action<IToolButton> handler = ToolButtonLongPressed;
            if (handler != null)
            {
                handler.Invoke(obj);
            }
        }
    }
}
