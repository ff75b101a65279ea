/*
 * Tutorial step that completes shortly after the player presses fly-up twice. Activate subscribes
 * to FlyUp, and the second press schedules completion through the delayed launcher. Completion
 * unsubscribes and resets the counter and the flag.
 */
using Planet.Controller;
using Planet.Enums;
using Planet.Service.UserInput;

namespace Planet.Model.Tutorial
{
    public class JumpTutorialGoal : TutorialGoal
    {
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly IUserInputService _userInputService;

        private bool _completed;
        private int _jumpCount;

        public override string Description => LangResources.Tutorial.Jump;
        public override TutorialGoalType Type => TutorialGoalType.Jump;

        public JumpTutorialGoal(IUserInputService userInputService, IDelayedStartLauncher delayedStartLauncher)
        {
            _userInputService = userInputService;
            _delayedStartLauncher = delayedStartLauncher;

            _jumpCount = 0;
            _completed = false;
        }

        private void UserInputServiceOnFlyUp(bool b)
        {
            // Only presses (true) count; releases are ignored.
            if(b)
            {
                // The _completed flag stops further presses during the delay of 750 from
                // scheduling completion again: press 1 gives count 1, press 2 schedules it and
                // press 3 does nothing.
                if(++_jumpCount >= 2 && !_completed)
                {
                    _completed = true;
                    _delayedStartLauncher.PerformAction(() => CompleteGoal(), 750);
                }
            }
        }

        public override void Activate()
        {
            _userInputService.FlyUp += UserInputServiceOnFlyUp;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _userInputService.FlyUp -= UserInputServiceOnFlyUp;

            _jumpCount = 0;
            _completed = false;
        }
    }
}
