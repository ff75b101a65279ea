/*
 * Controller for a direction arrow view. It binds the view to the player's head when constructed.
 * Callers can later replace that transform, set a starting rotation, and ask the view to refresh
 * its target.
 */
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.View.Game.Survival;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    public class DirectionArrowController : ViewController, IDirectionArrowController
    {
        private readonly IDirectionArrowView _view;

        public DirectionArrowController(IDirectionArrowView view, IPlayerController playerController)
            : base(view)
        {
            _view = view;
            // The head is read once here. A later head reaches the view only through
            // UpdatePlayerTransform.
            _view.SetPlayerTransform(playerController.Head);
        }

        public void SetInitialRotate(UnityEngine.Vector3 rotation)
        {
            _view.SetRotation(rotation);
        }

        public void UpdatePlayerTransform(ITransform head)
        {
            _view.SetPlayerTransform(head);
        }

        public void UpdateTarget()
        {
            _view.UpdateTarget();
        }

        /// <summary>
        /// Appends this view to whatever the base ViewController returns, so both get released.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            var list = base.Release();
            list.Add(_view);
            return list;
        }
    }
}
