/*
 * Adds to the survival inventory window controller a way for the tutorial to locate the view's
 * craft button; everything else is inherited.
 */
using Zenjector.Impl;
using Zenjector.Interface;
using Planet.Controller.Game.Toolbox.SurvivalInventoryWindow.SurvivalInventoryWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.Inventory;
using Planet.View;
using Planet.View.Game.Toolbox.SurvivalInventoryWindowView;

namespace Planet.Controller.Game.Toolbox.InventoryWindow.TutorialInventoryWindow
{
    public class TutorialInventoryWindowController : SurvivalInventoryWindowController, ITutorialInventoryWindowController
    {
        private readonly ISurvivalInventoryWindowView _view;

        public TutorialInventoryWindowController(IViewStack viewStack, 
                                                ISurvivalInventoryWindowView view, 
                                                IInventoryPlayer inventory,
                                                IAdsToolsController adsToolsController) 
            : base(viewStack, view, inventory, adsToolsController)
        {
            _view = view;
        }

        public ITransform CraftButton 
        { 
            // Each read wraps the button's game object in a new UnityTransform, so callers get a
            // fresh wrapper every time.
            get { return new UnityTransform(_view.CraftButton.gameObject); } 
        }
    }
}
