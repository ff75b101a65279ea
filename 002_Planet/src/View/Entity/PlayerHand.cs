/*
 * Held-item view built from the ItemGO prefab. Specify attributes fill its read-only
 * auto-properties from child objects by path. These include the animation, animation event
 * handler, item transform, model mesh filter, renderer and tool end point. Release destroys the
 * whole game object and returns no further objects to release.
 */
using System.Collections.Generic;
using Planet.Tools;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public class PlayerHand : TestableComponent, IPlayerHand
    {
        public PlayerHand([Resource("Prefabs/ItemGO")] TestableGameObject obj) : base(obj)
        {
        }
        /// <summary>
        /// Each property backing field is filled from the prefab child at the given path.
        /// </summary>
        [field: Specify("ItemGO")]
        public Animation Animation { get; }
        [field: Specify("ItemGO")]
        public AnimationEventHandler AnimationEventHandler { get; }
        [field: Specify]
        public Camera Camera { get; }
        [field: Specify("ItemGO")]
        public Transform ItemGameObjectTransform { get; }
        [field: Specify("ItemGO/Model")]
        public MeshFilter ModelFilter { get; }
        [field: Specify("ItemGO/Model")]
        public GameObject ModelGameObject { get; }
        [field: Specify("ItemGO/Model")]
        public MeshRenderer ModelRenderer { get; }
        [field: Specify("ItemGO/Model/ToolEndPoint")]
        public Transform ToolEndPoint { get; }

        public IList<IReleasable> Release()
        {
            // Destroys the prefab instance, which includes every child bound above.
            Obj.Destroy();
            return null;
        }
    }
}
