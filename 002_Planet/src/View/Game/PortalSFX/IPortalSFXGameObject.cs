/*
 * Testable portal effect component with a settable activation flag and a portal position setter.
 */
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.Game.PortalSFX
{
   public interface IPortalSFXGameObject : ITestableComponent
   {
      bool Activated { get; set; }
      void SetPortalPosition(Vector3 position);
   }
}
