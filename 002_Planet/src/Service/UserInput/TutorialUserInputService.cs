/*
 * Tutorial input service built on the survival one. Registration asks the factory for the
 * "Tutorial" controller and keeps it in its own field, which the overridden TouchInputController
 * property returns in place of the survival field. Stop halts that controller and disables the
 * keyboard service, each only if it is present.
 */
using Zenjector.Interface;

using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Tools;

namespace Planet.Service.UserInput
{
    internal class TutorialUserInputService : SurvivalUserInputService, ITutorialUserInputService
    {
        private ITutorialTouchInputController _touchInputController;

        protected override ITouchInputController TouchInputController
        {
            get { return _touchInputController; }
        }

        public TutorialUserInputService(IInputServiceFactory inputServiceFactory, IOptions options, IToolsService toolsService,
            IGenericFactory<ITouchInputController> touchInputControllerFactory)
            : base(inputServiceFactory, options, toolsService, touchInputControllerFactory)
        {
        }

        public void Stop()
        {
            // The null-conditional calls make Stop a no-op before registration or when there is no
            // keyboard service.
            _touchInputController?.Stop();
            KeyboardInputService?.Disable();
        }

        protected override void RegisterTouchInputController()
        {
            // Throws if the factory's Tutorial entry does not implement
            // ITutorialTouchInputController.
            _touchInputController = (ITutorialTouchInputController)TouchInputControllerFactory.Create(GameType.Tutorial.ToString());
            Subscribe();
        }
    }
}
