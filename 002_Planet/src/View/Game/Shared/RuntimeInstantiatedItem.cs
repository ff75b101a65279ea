/*
 * A base for view items created at runtime. Initialize puts the object under a parent with an
 * identity local pose, names it and enables it. Release destroys the game object.
 */
using System.Collections.Generic;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.Game.Shared
{
    public class RuntimeInstantiatedItem : TestableComponent, IRuntimeInstantiatedItem
    {
        protected RuntimeInstantiatedItem(TestableGameObject obj) : base(obj)
        {
        }

        public virtual IList<IReleasable> Release()
        {
            Obj.Destroy();
            // No further releasables are reported.
            return null;
        }

        protected void Initialize(ITransform parent, string objectName)
        {
            Obj.Transform.Parent = parent;
            Obj.Transform.LocalPosition = UnityEngine.Vector3.zero;
            Obj.Transform.Rotation = UnityEngine.Quaternion.identity;
            Obj.Transform.LocalScale = UnityEngine.Vector3.one;
            Obj.name = objectName;
            Enabled = true;
        }
    }
}
