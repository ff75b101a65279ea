/*
 * Passes the player's position and Y angle, with the enemy's position, straight to the damage
 * view, which does all the drawing. Release returns that view as the only item to release.
 */
using System.Collections.Generic;
using Planet.View.Game.Survival;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    public class DamageController : IDamageController
    {
        private readonly IDamageView _damageView;

        public DamageController(IDamageView damageView)
        {
            _damageView = damageView;
        }

        public void Show(UnityEngine.Vector3 playerPos, float playerYAngle, UnityEngine.Vector3 enemyPos)
        {
            _damageView.Show(playerPos, playerYAngle, enemyPos);
        }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable>
            {
                _damageView
            };
        }
    }
}
