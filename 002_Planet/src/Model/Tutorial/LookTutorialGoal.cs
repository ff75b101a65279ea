/*
 * Tutorial step that completes once the camera has turned far enough on either axis. Each Look
 * event adds the change in absolute Euler angle since the previous event, per axis, and the goal
 * completes when either sum exceeds 50.
 */
using Planet.Enums;
using Planet.Service.UserInput;
using UnityEngine;

namespace Planet.Model.Tutorial
{
    public class LookTutorialGoal : TutorialGoal
    {
        private readonly IUserInputService _userInputService;

        private float _prevX;
        private float _prevY;
        private float _diffX;
        private float _diffY;

        public override string Description => LangResources.Tutorial.Look;
        public override TutorialGoalType Type => TutorialGoalType.Look;

        public LookTutorialGoal(IUserInputService userInputService)
        {
            _prevX = _prevY = _diffX = _diffY = 0;
            _userInputService = userInputService;
        }

        private void UserInputServiceOnLook(Vector3 eulerAngles)
        {
            // A previous value of 0 means nothing is seeded yet, so the first event only records
            // angles; e.g. x readings 10, 40, 70 add 30 and then 30, reaching 60 and completing.
            if(!MathU.Approximately(_prevX, 0)) _diffX += MathU.Abs(MathU.Abs(_prevX) - MathU.Abs(eulerAngles.x));
            if(!MathU.Approximately(_prevY, 0)) _diffY += MathU.Abs(MathU.Abs(_prevY) - MathU.Abs(eulerAngles.y));

            _prevX = eulerAngles.x;
            _prevY = eulerAngles.y;

            if(MathU.Abs(_diffX) > 50 || MathU.Abs(_diffY) > 50) CompleteGoal();
        }

        public override void Activate()
        {
            _userInputService.Look += UserInputServiceOnLook;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _userInputService.Look -= UserInputServiceOnLook;

            // Resetting here lets a later activation start from fresh readings.
            _prevX = _prevY = _diffX = _diffY = 0;
        }
    }
}
