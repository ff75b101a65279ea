/*
 * Shows a rotating loading sprite. The sprite starts hidden; Start shows it and hands RotateLoader
 * to the delayed-start launcher with a period of 100, and Stop cancels every action on that
 * launcher and hides the sprite. Stop also runs when the object's disabled event fires, because
 * the constructor binds the event service to this object.
 */
using Planet.Controller;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Shared.SpinnerView
{
    public class Spinner : TestableComponent, ISpinner
    {
        [Specify]
        private UISprite _sprite = null;
        private const int SpriteCount = 12;
        private const int StepDegree = 30;
        private const int TimerPeriod = 100;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private int _x;

        public Spinner(TestableGameObject obj, IDelayedStartLauncher delayedStartLauncher,
                       ITestableGameObjectEventService testableGameObjectEventService) : base(obj)
        {
            testableGameObjectEventService.SetTestableGameObject(obj);
            testableGameObjectEventService.Disabled += TestableGameObjectEventServiceOnDisabled;
            _delayedStartLauncher = delayedStartLauncher;
            _sprite.enabled = false;
        }

        public void Start()
        {
            // The enabled sprite doubles as the running flag, so a second Start cannot schedule a
            // second rotation, and an object inactive in the hierarchy does not start at all.
            if (_sprite.enabled || !Obj.activeInHierarchy)
            {
                return;
            }
            _sprite.enabled = true;
            _delayedStartLauncher.PerformAction(RotateLoader, TimerPeriod, true, true);
        }

        public void Stop()
        {
            _delayedStartLauncher.StopAll();
            _sprite.enabled = false;
        }

        private void TestableGameObjectEventServiceOnDisabled()
        {
            Stop();
        }

        private void RotateLoader()
        {
            // The post-increment uses the old counter: _x 0 to 11 gives 0°, -30°, and so on to
            // -330°. After the -330° step the counter is 12, which is above 11, so it wraps to 0.
            _sprite.transform.localRotation = Quaternion.Euler(0f, 0f, -(_x++ * StepDegree));
            if (_x > SpriteCount - 1)
            {
                _x = 0;
            }
        }
    }
}
