using System.Collections.Generic;
using Planet.Model.Environment;
using Planet.Service.Tools;
using Planet.View.Environment;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
    /// <summary>
    /// A fixed field of stars on the sky sphere that turns with the time of day like the sun and
    /// the moon, and shows only while the sun is below the horizon. The field is the same in every
    /// game, as the positions come from a fixed seed.
    /// </summary>
    public class StarsController : EnvironmentComponent, IStarsController
    {
        private const int StarsCount = 150;
        private const float Distance = 350f;
        private const float MinScale = 0.5f;
        private const float MaxScale = 1.5f;
        private const int Seed = 10842;

        private readonly List<IStarGameObject> _stars = new List<IStarGameObject>();
        private bool _isActive;
        private bool _isVisible = true;
        private bool? _isShown;

        public StarsController([Specify(Path = "Sky/Stars")] TestableGameObject obj,
            IEnvironmentGameObjectFactory environmentGameObjectFactory, IToolsService toolsService)
            : base(obj, toolsService)
        {
            var random = new System.Random(Seed);
            for (var i = 0; i < StarsCount; i++)
            {
                var star = environmentGameObjectFactory.GetStar();
                if (star == null)
                    continue;

                // A uniform point on the sphere: height from -1 to 1 and an angle around it.
                var height = (float) (random.NextDouble() * 2.0 - 1.0);
                var angle = (float) (random.NextDouble() * 2.0 * Mathf.PI);
                var radius = Mathf.Sqrt(1f - height * height);
                star.LocalPosition = new Vector3(radius * Mathf.Cos(angle), height, radius * Mathf.Sin(angle)) * Distance;
                star.LocalScale = Vector3.one * Mathf.Lerp(MinScale, MaxScale, (float) random.NextDouble());
                star.LookAt(Obj.Transform.Position);
                _stars.Add(star);
            }

            Show(false);
        }

        public IList<IReleasable> Release()
        {
            for (var i = 0; i < _stars.Count; i++)
                _stars[i].Destroy();
            _stars.Clear();
            return new List<IReleasable>();
        }

        public void SetActive(bool state)
        {
            _isActive = state;
            Update();
        }

        public void SetVisible(bool value)
        {
            _isVisible = value;
            Update();
        }

        public void Update()
        {
            var normalized = Time.Normalized;
            Obj.Transform.LocalRotation = Quaternion.Euler(0f, 0f, normalized * 360f);

            // The sun is below the horizon in the second half of the day (see SunController).
            Show(_isActive && _isVisible && Mathf.Sin(normalized * 2f * Mathf.PI) < 0f);
        }

        private void Show(bool state)
        {
            if (_isShown == state)
                return;

            _isShown = state;
            for (var i = 0; i < _stars.Count; i++)
                _stars[i].SetActive(state);
        }
    }
}
