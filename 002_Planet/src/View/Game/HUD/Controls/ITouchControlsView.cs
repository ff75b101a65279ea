/*
 * Declares the contract for an on-screen touch controls view. It raises events for jump presses,
 * position changes, readiness and sneak clicks, and exposes a joystick, jump button transforms and
 * dead areas.
 */
using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.HUD.Controls
{
   public interface ITouchControlsView : IControlsView
   {
      event Action<Boolean> JumpButtonPress;
      event Action<Vector2> PositionChanged;
      event Action Ready;
      event Action SneakButtonClick;

      Rect[] DeadAreas { get; }

      IJoystick Joystick { get; }
      ITransform JoystickJumpButton { get; }

      ITransform RightJumpButton { get; }
      void SetLeftHandMode(Boolean isLeftHand);
      /// <summary>
      /// Takes separate scales for buttons and for joysticks.
      /// </summary>
      void SetScale(Single buttonsScale, Single joysticksScale);
   }
}
