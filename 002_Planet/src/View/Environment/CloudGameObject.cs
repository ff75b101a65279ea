/*
 * Wraps a cloud prefab, exposing its mesh filter, renderer and local position, and can move it by
 * offsets or tear it down.
 */
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Environment {
    public class CloudGameObject : TestableComponent, ICloudGameObject {
        [Specify("")] private readonly MeshFilter _meshFilter;

        [Specify("")] private readonly MeshRenderer _renderer;

        public CloudGameObject([Resource("Prefabs/Environment/Cloud", ScenePath = "ActiveGameObject/Clouds")] TestableGameObject obj) : base(obj) {}

        public Vector3 LocalPosition {
            get { return Obj.Transform.LocalPosition; }
            set { Obj.Transform.LocalPosition = value; }
        }

        public MeshFilter MeshFilter {
            get { return _meshFilter; }
        }

        public MeshRenderer Renderer {
            get { return _renderer; }
        }

        public void Destroy() {
            // Reading .mesh and .material yields per-object instances that destroying the
            // GameObject does not free, so they are destroyed first.
            Object.Destroy(MeshFilter.mesh);
            Object.Destroy(Renderer.material);
            Obj.Destroy();
        }

        public void Translate(float x, float y, float z) {
            // Adds the offset to the current local position. For example, (1,0,0) followed by
            // (0,2,0) gives a net shift of (1,2,0).
            LocalPosition += new Vector3(x, y, z);
        }
    }
}
