/*
 * Moon view whose position lives on the root object from the base class, while its scale and
 * rendering belong to an inner Moon child.
 */
using System.Collections.Generic;
using Planet.Tools.Extensions;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Environment {
    public class MoonGameObject : EnvironmentGameObject, IMoonGameObject {
        [Specify("Moon")] private readonly MeshRenderer _meshRenderer;
        [Specify("Moon")] private readonly GameObject _moon;

        public MoonGameObject([Resource("Prefabs/Environment/Moon", ScenePath = "ActiveGameObject/Sky", Name = "Moon")] TestableGameObject obj) : base(obj) {}

        public Vector3 LocalScale {
            // Scale is applied to the child, so resizing the moon leaves the root transform
            // unchanged; that root is what position and LookAt move.
            get { return _moon.transform.localScale; }
            set { _moon.transform.localScale = value; }
        }

        public MeshRenderer MeshRenderer {
            get { return _meshRenderer; }
        }

        public override IList<IReleasable> Release() {
            Obj.Destroy();
            return null;
        }
    }
}
