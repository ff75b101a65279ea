/*
 * Releasable contract with one Show call taking the player position, the player's Y angle and the
 * enemy position.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    public interface IDamageController : IReleasable
    {
        void Show(Vector3 playerPos, float playerYAngle, Vector3 enemyPos);
    }
}
