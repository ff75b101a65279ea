/*
 * Releasable view shown from the player position, the player Y angle and an enemy position.
 */
using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.Survival
{
   public interface IDamageView : IReleasable
   {
      void Show(Vector3 playerPos, Single playerYAngle, Vector3 enemyPos);
   }
}
