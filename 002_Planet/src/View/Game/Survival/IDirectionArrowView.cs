/*
 * Direction arrow view given the player head transform and an initial rotation, with a call to
 * update its target.
 */
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.Game.Survival
{
   public interface IDirectionArrowView : IView
   {
      void SetPlayerTransform(ITransform head);
      void SetRotation(Vector3 initialRotate);
      void UpdateTarget();
   }
}
