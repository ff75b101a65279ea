// Stand-in for the Unity engine: ParticleSystem, which keeps its settings and play state; no particle is drawn.
// Its modules are handles: a setting written through a copy of a module lands on the system.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private float m_Duration = 5f;
        private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        private float m_StartLifetime = 5f;
        private float m_RateOverTime = 10f;
        private Mesh m_ShapeMesh;
        private int m_NumTilesY = 1;
        private bool m_Playing;

        public MainModule main => new MainModule(this);

        public EmissionModule emission => new EmissionModule(this);

        public ShapeModule shape => new ShapeModule(this);

        public TextureSheetAnimationModule textureSheetAnimation => new TextureSheetAnimationModule(this);

        public bool isPlaying => m_Playing;

        public bool isStopped => !m_Playing;

        public void Play() => m_Playing = true;

        public void Stop() => m_Playing = false;

        // Nothing is simulated, so no particle is kept.
        public void Clear()
        {
        }

        /// <summary>
        /// Spawns nothing, unlike Unity, which emits count particles at once.
        /// </summary>
        public void Emit(int count)
        {
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration => m_System.m_Duration;

            public MinMaxGradient startColor
            {
                get => m_System.m_StartColor;
                set => m_System.m_StartColor = value;
            }

            public MinMaxCurve startLifetime
            {
                get => new MinMaxCurve(m_System.m_StartLifetime);
                set => m_System.m_StartLifetime = value.constant;
            }

            public float startLifetimeMultiplier
            {
                get => m_System.m_StartLifetime;
                set => m_System.m_StartLifetime = value;
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float rateOverTimeMultiplier
            {
                get => m_System.m_RateOverTime;
                set => m_System.m_RateOverTime = value;
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem m_System;

            internal ShapeModule(ParticleSystem system)
            {
                m_System = system;
            }

            public Mesh mesh
            {
                get => m_System.m_ShapeMesh;
                set => m_System.m_ShapeMesh = value;
            }
        }

        public struct TextureSheetAnimationModule
        {
            private readonly ParticleSystem m_System;

            internal TextureSheetAnimationModule(ParticleSystem system)
            {
                m_System = system;
            }

            public int numTilesY
            {
                get => m_System.m_NumTilesY;
                set => m_System.m_NumTilesY = value;
            }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);

            public static implicit operator MinMaxGradient(Color32 color) => new MinMaxGradient(color);
        }
    }
}
