/*
 * Turns a wrapped GameObject's enable and disable into Enabled and Disabled events through an
 * attached bridge component, which Release destroys again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenjector.Interface;

namespace Zenjector.Impl
{
    public class TestableGameObjectEventService: ITestableGameObjectEventService
    {
        public event Action Disabled;
        public event Action Enabled;

        private TestableGameObjectBridge _bridge;

        public void SetTestableGameObject(TestableGameObject obj)
        {
            // Only UnityGameObject wrappers work here, since the cast throws for any other
            // TestableGameObject.
            _bridge = ((UnityGameObject) obj).obj.AddComponent<TestableGameObjectBridge>();
            _bridge.SetWrapping(this);
        }

        public void OnDisable()
        {
            if (Disabled != null)
                Disabled();
        }

        public void OnEnable()
        {
            if (Enabled != null)
                Enabled();
        }
        public IList<IReleasable> Release()
        {
			UnityEngine.Object.Destroy(_bridge);
            // Null means there are no children for Factory.Release to walk.
            return null;
        }
    }
}
