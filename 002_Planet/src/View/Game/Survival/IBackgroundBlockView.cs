/*
 * Releasable view that is shown at a block face rectangle and can be hidden.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.Survival
{
   public interface IBackgroundBlockView : IReleasable
   {
      void Hide();
      void Show(Rect blockFace);
   }
}
