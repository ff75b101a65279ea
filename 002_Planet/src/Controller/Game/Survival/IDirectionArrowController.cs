/*
 * View controller contract that takes an initial rotation, is fed the head transform through
 * UpdatePlayerTransform, and refreshes its target through UpdateTarget.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    public interface IDirectionArrowController : IViewController
    {
        void SetInitialRotate(Vector3 rotation);
        void UpdatePlayerTransform(ITransform head);
        void UpdateTarget();
    }
}
