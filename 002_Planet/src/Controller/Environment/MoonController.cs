using System.Collections.Generic;
using Planet.Service.Tools;
using Planet.View.Environment;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
    /// <summary>
    /// Keeps the moon opposite the sun on the same arc: it rises at sunset and is highest at
    /// midnight.
    /// </summary>
    public class MoonController : EnvironmentComponent, IMoonController
    {
        private const float Distance = 300f;

        private readonly IMoonGameObject _moon;
        private bool _isActive;
        private bool _isVisible = true;

        public MoonController([Specify(Path = "ActiveGameObject/Sky")] TestableGameObject obj, IMoonGameObject moon,
            IToolsService toolsService)
            : base(obj, toolsService)
        {
            _moon = moon;
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // The moon is shown only while both flags are true, so either setter can hide it.
                _moon.SetActive(_isActive && _isVisible);
            }
        }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable> { _moon };
        }

        public void SetActive(bool state)
        {
            _isActive = state;
            _moon.SetActive(_isActive && _isVisible);
        }

        public void Update()
        {
            // Half a turn ahead of Time.Normalized: 0 gives angle π, position (-300, 0, 0); 0.75
            // gives 2.5π, straight up at (0, 300, 0).
            var angle = (Time.Normalized + 0.5f) * 2f * Mathf.PI;
            _moon.LocalPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * Distance;
            // Keeps the moon turned toward the sky object it circles.
            _moon.LookAt(Obj.Transform.Position);
        }
    }
}
