/*
 * Makes an animal walk after the player while the player holds an item its breeding logic accepts
 * and stands within 18 units (324 is 18 squared). Starting the task turns off water avoidance in
 * pathing. ResetTask restores the saved setting and then imposes a cooldown of 100 ShouldExecute
 * calls.
 */
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAITempt : EntityAIBase, IEntityAITempt
    {
        private readonly ISingleplayerPlayer _temptingPlayer;
        private IAgeableEntity _animal;
        private bool _avoidsWater;
        private int _delayTemptCounter;
        private float _rotationX;
        private float _rotationY;
        private bool _scaredByPlayerMovement;
        private float _x;
        private float _y;
        private float _z;

        public EntityAITempt(ISingleplayerPlayerHolder singleplayerPlayerHolder)
        {
            _temptingPlayer = singleplayerPlayerHolder.Player;
            // Bits 1 and 2 are both set, so this task conflicts with wander (1) and watch-closest
            // (2).
            MutexBits = 3;
        }

        public override bool ContinueExecuting()
        {
            if (_scaredByPlayerMovement)
            {
                // Player movement counts only when the mob is within 6 units (36 squared); farther
                // away, the stored position simply follows the player. Closer in, the task ends if
                // the player moves more than about 0.22 units (0.05 squared) from the stored point
                // or turns more than 5 degrees on x or y since the last call.
                if (((ISingleplayerEntity) Mob).GetDistanceSqrToEntity(_temptingPlayer) < 36.0f)
                {
                    if (((ISingleplayerEntity) _temptingPlayer).GetDistanceSqr(_x, _y, _z) > 0.05f)
                    {
                        return false;
                    }
                    if (Mathf.Abs(_temptingPlayer.Rotation.x - _rotationX) > 5.0f ||
                        Mathf.Abs(_temptingPlayer.Rotation.y - _rotationY) > 5.0f)
                    {
                        return false;
                    }
                }
                else
                {
                    _x = _temptingPlayer.Position.x;
                    _y = _temptingPlayer.Position.y;
                    _z = _temptingPlayer.Position.z;
                }
                _rotationX = _temptingPlayer.Rotation.x;
                _rotationY = _temptingPlayer.Rotation.y;
            }
            // Range and held item are rechecked through ShouldExecute, whose cooldown is already
            // zero while the task runs.
            return ShouldExecute();
        }

        public override void ResetTask()
        {
            base.ResetTask();
            // ShouldExecute counts this down only on full passes that CanUse allows, so the wait
            // is at least 100 full passes, roughly 300 OnUpdateTasks calls.
            _delayTemptCounter = 100;
            Mob.PathNavigate.AvoidsWater = _avoidsWater;
        }

        public override bool ShouldExecute()
        {
            if (_delayTemptCounter > 0)
            {
                _delayTemptCounter--;
                return false;
            }
            if (((ISingleplayerEntity) _temptingPlayer).GetDistanceSqrToEntity(Mob) > 324.0f)
            {
                return false;
            }
            ItemStack currentItem = _temptingPlayer.SingleplayerInventory.CurrentItem;
            return !currentItem.IsEmpty && _animal.Breeding.IsBreedingItem(currentItem);
        }

        public override void StartExecuting()
        {
            _x = _temptingPlayer.Position.x;
            _y = _temptingPlayer.Position.y;
            _z = _temptingPlayer.Position.z;
            _avoidsWater = Mob.PathNavigate.AvoidsWater;
            Mob.PathNavigate.AvoidsWater = false;
        }

        public override void UpdateTask()
        {
            // The mob stops within 2.5 units (6.25 squared). Farther away, the move toward the
            // player is reissued on every update.
            if (((ISingleplayerEntity) Mob).GetDistanceSqrToEntity(_temptingPlayer) < 6.25f)
            {
                Mob.PathNavigate.ClearPathEntity();
            }
            else
            {
                Mob.PathNavigate.TryMoveToEntityLiving(_temptingPlayer, ((ILivingEntity) Mob).Speed);
            }
        }

        public IEntityAIBase Initialize(IAgeableEntity mob, bool scaredByPlayer)
        {
            _animal = mob;
            _scaredByPlayerMovement = scaredByPlayer;
            return base.Initialize(mob);
        }
    }
}
