/*
 * Tutorial step that completes after the player has travelled far enough across block changes.
 * Each TransformChanged event that enters a new block adds the SquareDistanceInProjectionTo value
 * between the previous and current position, and the goal completes once the sum exceeds 3.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.View.Entity;
using UnityEngine;

namespace Planet.Model.Tutorial
{
    public class MovementTutorialGoal : TutorialGoal
    {
        private readonly IPlayerController _playerController;

        private float _diffDistance;
        private Vector3 _prevPosition;

        public override string Description => LangResources.Tutorial.Move;
        public override TutorialGoalType Type => TutorialGoalType.Movement;

        public MovementTutorialGoal(IPlayerController playerController)
        {
            _playerController = playerController;
        }

        private void PlayerControllerOnTransformChanged(PlayerMove move)
        {
            if(!move.ChangedBlock) return;
            // Vector3.zero marks an unseeded start, so the first event seeds the position and adds
            // nothing.
            if(_prevPosition.Equals(Vector3.zero)) _prevPosition = move.MoveData.WorldPosition;

            _diffDistance += _prevPosition.SquareDistanceInProjectionTo(move.MoveData.WorldPosition);
            _prevPosition = move.MoveData.WorldPosition;

            if(_diffDistance > 3) CompleteGoal();
        }

        public override void Activate()
        {
            _playerController.TransformChanged += PlayerControllerOnTransformChanged;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _playerController.TransformChanged -= PlayerControllerOnTransformChanged;
            // Resetting to the unseeded marker lets a later activation start fresh.
            _prevPosition = Vector3.zero;
            _diffDistance = 0;
        }
    }
}
