/*
 * Declares one input interface that exposes keyboard key events, scroll and zoom, and the same
 * gameplay events as ITouchInputController. Register and Unregister sit beside a Registered event.
 * Enable and Disable sit beside the Enabled flag and UserInputStateChanged. The dead-area, offset,
 * scale and handedness setters share ITouchInputController's signatures.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
    [Wrappable]
    public interface IUserInputService : IReleasable
    {
        event Action<KeyCode> AlphanumericKeyButtonPressed;

        event Action<Vector2> Build;

        event Action CButtonPressed;

        event Action<bool> ControlButtonPressed;

        event Action<Vector2, DigEventArgs> Dig;

        event Action<Vector2> DigStart;

        event Action DigStop;

        event Action EButtonPressed;

        event Action EscapePressed;

        event Action F1ButtonPressed;

        event Action F2ButtonPressed;

        event Action F3ButtonPressed;

        event Action FButtonPressed;

        event Action<bool> FlyDown;

        event Action<bool> FlyModeSet;

        event Action<bool> FlyUp;

        event Action HButtonPressed;

        event Action<Vector3> Look;

        event Action MButtonPressed;

        event Action<Vector2> Move;

        event Action RButtonPressed;

        event Action Ready;

        event Action Registered;

        event Action<float> Scrolled;

        /// <summary>
        /// Carries a bool with the position, the same signature as ITouchInputController.Select.
        /// </summary>
        event Action<bool, Vector2> Select;

        event Action<bool> SneakModeSet;

        event Action TabButtonPressed;

        event Action TButtonPressed;

        event Action<bool> UserInputStateChanged;

        event Action<bool> Zoom;

        bool Enabled { get; }

        void Disable();

        void Enable();

        void FinishDig(float elapsedTime);

        void InitializeRotationAngle(Vector2 angle);

        void Register();

        void SetChatDeadAreaEnabled(bool state);

        void SetDeadAreas(List<Rect> rects, Rect chatDropdownRect);

        void SetIsNewBlockSelected(bool isNewBlock);

        void SetJoystickVisibility(bool isVisible);

        void SetLeftHandMode(bool isLeftHand);

        void SetOffset(int offset);

        void SetScale(float buttonsScale, float joysticksScale);

        /// <summary>
        /// SetSplitControlMode has no counterpart in ITouchInputController. Its use-mode setter is
        /// named SetUseMode here but SetUsingMode there.
        /// </summary>
        void SetSplitControlMode(bool isSplitControlMode);

        void SetUseMode(bool isUsing = false);

        void ShowView();

        void Unregister();
    }
}
