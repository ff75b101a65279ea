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
    /// Moves the sun along its arc in the sky: tick 0 of the day is sunrise in the east, a quarter
    /// day is noon and half a day is sunset. Ratio is the sun's height on that arc (sine of the
    /// angle, below zero at night); the glow goes from orange at the horizon to white at noon.
    /// </summary>
    public class SunController : EnvironmentComponent, ISunController
    {
        /// <summary>
        /// Radius of the arc, in the sky object's local space.
        /// </summary>
        private const float Distance = 300f;

        private static readonly Color32 HorizonGlowColor = new Color32(255, 128, 48, 255);
        private static readonly Color32 NoonGlowColor = new Color32(255, 244, 214, 255);

        private readonly ISunGameObject _sun;
        private bool _isActive;
        private bool _isVisible = true;

        public SunController([Specify(Path = "ActiveGameObject/Sky")] TestableGameObject obj, ISunGameObject sun,
            IToolsService toolsService)
            : base(obj, toolsService)
        {
            _sun = sun;
        }

        public Color32 GlowColor { get; private set; }

        /// <summary>
        /// True while the sun is in the eastern half of its arc, from midnight to noon.
        /// </summary>
        public bool IsSunRise
        {
            get
            {
                var normalized = Time.Normalized;
                return normalized < 0.25f || normalized >= 0.75f;
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                _sun.SetActive(_isActive && _isVisible);
            }
        }

        public Vector3 LocalPosition { get; private set; }

        public float Ratio { get; private set; }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable> { _sun };
        }

        public void SetActive(bool state)
        {
            _isActive = state;
            _sun.SetActive(_isActive && _isVisible);
        }

        public void Update()
        {
            var angle = Time.Normalized * 2f * Mathf.PI;
            Ratio = Mathf.Sin(angle);
            LocalPosition = new Vector3(Mathf.Cos(angle), Ratio, 0f) * Distance;
            GlowColor = Color32.Lerp(HorizonGlowColor, NoonGlowColor, Mathf.Clamp01(Ratio));

            _sun.LocalPosition = LocalPosition;
            _sun.LookAt(Obj.Transform.Position);
            _sun.SetColor(GlowColor);
        }
    }
}
