/*
 * Abstract base for sky objects that forwards position, facing and activation to the wrapped
 * object's transform.
 */
using System;
using System.Collections.Generic;
using Zenjector;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.View.Environment {
    public abstract class EnvironmentGameObject : TestableComponent, IEnvironmentGameObject {
        public EnvironmentGameObject(TestableGameObject obj) : base(obj) {}

        public ITransform Transform {
            get { return Obj.Transform; }
        }

        public Vector3 LocalPosition {
            get { return Obj.Transform.LocalPosition; }
            set { Obj.Transform.LocalPosition = value; }
        }

        /// <summary>
        /// By default this does nothing and returns null. Subclasses that own scene objects
        /// override it to destroy them.
        /// </summary>
        public virtual IList<IReleasable> Release() {
            return null;
        }

        public void LookAt(Vector3 vector) {
            Transform.LookAt(vector);
        }

        public void SetActive(bool value) {
            Obj.SetActive(value);
        }
    }
}
