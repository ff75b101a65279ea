/*
 * Survival-mode input service. Registration asks the touch controller factory for the "Survival"
 * entry, keeps it under the survival interface and then subscribes through the base service. No
 * extra handlers are attached, so unregistering is left to the base class.
 */
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
    public class SurvivalUserInputService : UserInputService, ISurvivalUserInputService
    {
        private ISurvivalTouchInputController _touchInputController;

        protected override ITouchInputController TouchInputController
        {
            get { return _touchInputController; }
        }

        public SurvivalUserInputService(IInputServiceFactory inputServiceFactory, Model.Options.IOptions options, Tools.IToolsService toolsService,
            IGenericFactory<ITouchInputController> touchInputControllerFactory)
            : base(inputServiceFactory, options, toolsService, touchInputControllerFactory)
        {
        }

        protected override void RegisterTouchInputController()
        {
            // Throws if the factory's Survival entry does not implement
            // ISurvivalTouchInputController.
            _touchInputController = (ISurvivalTouchInputController)TouchInputControllerFactory.Create(Enums.GameType.Survival.ToString());
            Subscribe();
        }
    }
}
