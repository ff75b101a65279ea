using System;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Tools
{
    /// <summary>
    /// Watches the device's accelerometer every frame and raises LongShook once the device has
    /// been shaken hard for two seconds without a pause. A shake is a reading that differs from
    /// the smoothed (gravity) reading by more than ShakeThreshold g.
    /// </summary>
    public class Shaker : IShaker
    {
        private const float LongShakeSeconds = 2f;
        private const float LowPassSeconds = 1f;
        private const float ShakeThreshold = 2f;

        private Vector3 _gravity;
        private bool _hasReading;
        private float _shakingSeconds;

        public Shaker(IUnityEventService unityEventService)
        {
            unityEventService.Update += UnityEventServiceOnUpdate;
        }

        public event Action LongShook;

        private void UnityEventServiceOnUpdate()
        {
            var acceleration = Input.acceleration;
            var deltaTime = Time.unscaledDeltaTime;
            if (!_hasReading)
            {
                _gravity = acceleration;
                _hasReading = true;
                return;
            }

            var shaking = (acceleration - _gravity).sqrMagnitude >= ShakeThreshold * ShakeThreshold;
            _gravity = Vector3.Lerp(_gravity, acceleration, Mathf.Clamp01(deltaTime / LowPassSeconds));

            _shakingSeconds = shaking ? _shakingSeconds + deltaTime : 0f;
            if (_shakingSeconds < LongShakeSeconds)
                return;

            _shakingSeconds = 0f;
            LongShook?.Invoke();
        }
    }
}
