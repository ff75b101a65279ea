/*
 * Star view whose scale and mesh belong to an inner Star child, while position and facing go
 * through the root from the base class.
 */
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Environment {
    public class StarGameObject : EnvironmentGameObject, IStarGameObject {
        [Specify("Star")] private readonly MeshFilter _meshFilter;
        [Specify("Star")] private readonly Transform _star;

        public StarGameObject([Resource("Prefabs/Environment/Star", ScenePath = "Sky/Stars/Stars")] TestableGameObject obj) : base(obj) {}

        public Vector3 LocalScale {
            get { return _star.localScale; }
            set { _star.localScale = value; }
        }

        public MeshFilter MeshFilter {
            get { return _meshFilter; }
        }

        /// <summary>
        /// Destroys the object directly. The inherited Release is not overridden and does nothing
        /// for stars.
        /// </summary>
        public void Destroy() {
            Obj.Destroy();
        }
    }
}
