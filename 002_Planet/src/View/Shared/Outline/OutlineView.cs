/*
 * A pooled outline sprite, loaded from a prefab under the tutorial UI root. Pooling only toggles
 * the object's active state, and SetAnchor pins the sprite to a given transform so the outline
 * tracks it.
 */
using Planet.View.Game.Shared;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Outline
{
    public class OutlineView : RuntimeInstantiatedItem, IOutlineView
    {
        [Specify]
        private UISprite _outlineSprite = null;

        public OutlineView([Resource("Prefabs/View/Shared/Outline", ScenePath = "UIRoot/Tutorial/Outline")]
                           TestableGameObject obj) : base(obj)
        {
            // Local scale is forced to one at construction, before any anchor is applied.
            Obj.Transform.LocalScale = Vector3.one;
        }

        public void SetAnchor(ITransform transform)
        {
            // The NGUI anchor extension receives the wrapped Unity Transform, not the ITransform
            // wrapper.
            _outlineSprite.SetAnchor(transform.Transform);
        }

        public void OnGetFromPool()
        {
            Obj.SetActive(true);
        }

        public void OnPutToPool()
        {
            Obj.SetActive(false);
        }
    }
}
