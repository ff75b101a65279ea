/*
 * Sun view built like the moon's: the root holds position, an inner Sun child holds scale and
 * renderer, and the sun can be tinted.
 */
using System.Collections.Generic;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Environment {
    public class SunGameObject : EnvironmentGameObject, ISunGameObject {
        [Specify("Sun")] private readonly MeshRenderer _meshRenderer;
        [Specify("Sun")] private GameObject _sun;

        public SunGameObject([Resource("Prefabs/Environment/Sun", ScenePath = "ActiveGameObject/Sky", Name = "Sun")] TestableGameObject obj) : base(obj) {}

        public Vector3 LocalScale {
            get { return _sun.transform.localScale; }
            set { _sun.transform.localScale = value; }
        }

        public MeshRenderer MeshRenderer {
            get { return _meshRenderer; }
        }

        public override IList<IReleasable> Release() {
            Obj.Destroy();

            return null;
        }

        public void SetColor(Color32 color) {
            // Reading .material gives this renderer its own material instance, so the tint changes
            // only this sun and not other users of the shared material.
            _meshRenderer.material.color = color;
        }
    }
}
