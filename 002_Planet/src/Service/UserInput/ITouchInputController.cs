/*
 * Declares the touch controls: gameplay events, drag and pinch gestures, and setters for dead
 * areas, layout, scale and handedness. The gameplay events include Move, Look, Build, Dig and the
 * fly and sneak toggles. Enable and Disable switch the controller as a whole, and FinishDig takes
 * the elapsed dig time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.UserInput
{
    [Wrappable]
    public interface ITouchInputController : IReleasable
    {
        event Action<Vector2> Move;
        event Action Ready;
        event Action<bool> SneakModeSet;
        event Action<bool> FlyUp;
        event Action<bool> FlyDown;
        event Action<bool> FlyModeSet;
        event Action<Vector2> Build;
        /// <summary>
        /// Dig carries the Vector2 with DigEventArgs. DigStart passes only the Vector2, and DigStop
        /// passes nothing.
        /// </summary>
        event Action<Vector2, DigEventArgs> Dig;
        event Action<Vector2> DigStart;
        event Action DigStop;
        event Action<Vector2> DragBegin;
        event Action<Vector2> DragEnd;
        event Action<Vector2> DragMove;
        event Action<Vector2, float> PinchMove;
        event Action PinchBegin;
        event Action PinchEnd;
        event Action<bool, Vector2> Select;
        event Action<Vector3> Look;

        void Disable();

        void Enable();

        void FinishDig(float elapsedTime);

        void InitializeRotationAngle(Vector2 angle);

        void SetChatDeadAreaEnabled(bool state);

        void SetControlsDeadAreas(IEnumerable<Rect> rects);

        /// <summary>
        /// Takes the chat dropdown rectangle separately from the other dead-area list.
        /// SetControlsDeadAreas takes an IEnumerable instead of a List.
        /// </summary>
        void SetDeadAreas(List<Rect> rects, Rect chatDropdownRect);

        void SetIsNewBlockSelected(bool isNewBlock);

        void SetJoystickVisibility(bool isVisible);
        void SetLeftHandMode(bool isLeftHand);

        void SetOffset(int offset);

        void SetScale(float buttonsScale, float joysticksScale);

        void SetUsingMode(bool isUsing = false);
    }
}
