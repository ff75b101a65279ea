/*
 * Creative-mode input service that asks the factory for the controller registered under the
 * "Creative" name. It forwards that controller's fly-down events to the base service's OnFlyDown
 * and seeds the fly flag from the saved options. Unregistering detaches the handler and clears fly
 * mode before the base teardown.
 */
using Zenjector.Interface;

using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Tools;

namespace Planet.Service.UserInput
{
    public class CreativeUserInputService : UserInputService, ICreativeUserInputService
    {
        private ICreativeTouchInputController _touchInputController;

        protected override ITouchInputController TouchInputController
        {
            get { return _touchInputController; }
        }

        public CreativeUserInputService(IInputServiceFactory inputServiceFactory, IOptions options, IToolsService toolsService,
            IGenericFactory<ITouchInputController> touchInputControllerFactory)
            : base(inputServiceFactory, options, toolsService, touchInputControllerFactory)
        {
        }

        protected override void RegisterTouchInputController()
        {
            // The key is the enum's name, so the factory must map it to an
            // ICreativeTouchInputController or this cast throws.
            _touchInputController = (ICreativeTouchInputController)TouchInputControllerFactory.Create(GameType.Creative.ToString());
            _touchInputController.FlyDown += OnFlyDown;
            // Applies the stored IsFlying option to the new controller's view before the base
            // Subscribe runs.
            _touchInputController.SetFlyMode(Options.IsFlying);
            Subscribe();
        }

        public override void UnregisterTouchInputController()
        {
            _touchInputController.FlyDown -= OnFlyDown;
            // Clears the view's fly flag while the controller is still held, ahead of the base
            // teardown.
            _touchInputController.SetFlyMode(false);
            base.UnregisterTouchInputController();
        }
    }
}
