/*
 * A UI widget stretched over the UI root that stays hidden until shown. The constructor anchors it
 * and deactivates it. Show and Close only toggle the game object's active state, and Release
 * destroys the object.
 */
using System.Collections.Generic;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.BlockingCollider
{
    public class BlockingCollider : TestableComponent, IBlockingCollider
    {
        [Specify] private UIWidget _blockingCollider;

        public BlockingCollider([Resource("Prefabs/View/Shared/BlockingCollider", ScenePath = "UIRoot/Tutorial")] TestableGameObject obj
            , IUIRootInheritor uiRootInheritor) : base(obj)
        {
            _blockingCollider.SetUnifiedAnchor(uiRootInheritor.Transform);
            Obj.SetActive(false);
        }

        public void Close()
        {
            Obj.SetActive(false);
        }

        public void Show()
        {
            Obj.SetActive(true);
        }

        public IList<IReleasable> Release()
        {
            Obj.Destroy();

            return null;
        }
    }
}
