/*
 * Releasable contract that shows at a given blockFace Rect and hides again.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Survival
{
    public interface IBackgroundBlockController : IReleasable
    {
        void Hide();
        void Show(Rect blockFace);
    }
}
