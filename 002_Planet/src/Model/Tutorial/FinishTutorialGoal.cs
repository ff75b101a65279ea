/*
 * Tutorial step that completes when, after the player enters a new block, the map cell at the
 * player's position plus Vector3i.Up holds block id 90. Activate subscribes to the player's
 * TransformChanged event, and completion unsubscribes.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools.Map;
using Planet.View.Entity;

namespace Planet.Model.Tutorial
{
    public class FinishTutorialGoal : TutorialGoal
    {
        private readonly IMap _map;
        private readonly IPlayerController _playerController;

        public override string Description => LangResources.Tutorial.Finish;
        public override TutorialGoalType Type => TutorialGoalType.Finish;

        public FinishTutorialGoal(IPlayerController playerController, IMap map)
        {
            _playerController = playerController;
            _map = map;
        }

        private void PlayerControllerOnTransformChanged(PlayerMove move)
        {
            // Moves within the same block are skipped, so the map is queried only when the player
            // enters a new block.
            if(!move.ChangedBlock) return;

            // The world position is converted to map coordinates before the Vector3i.Up offset is
            // added.
            int blockId =
                _map.GetBlockData(Vector3i.Unity2MapPosition(move.MoveData.WorldPosition) + Vector3i.Up).Id;
            if(blockId == 90) CompleteGoal();
        }

        public override void Activate()
        {
            _playerController.TransformChanged += PlayerControllerOnTransformChanged;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _playerController.TransformChanged -= PlayerControllerOnTransformChanged;
        }
    }
}
