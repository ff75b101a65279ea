/*
 * Presents an egg as a throwable entity view. It uses the shared throwable prefab under the name
 * "egg" and the texture named "egg", and every other behaviour comes from the base class.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Object = UnityEngine.Object;

namespace Planet.View.Entity
{
    public class EggEntityView : ThrowableEntityView, IEggEntityView
    {
        protected const string Texture = "egg";
        
        public EggEntityView([Resource("Prefabs/Entity/ThrowableEntity", Name = "egg",ScenePath = "Entities/ThrowableItems")]
            TestableGameObject obj, 
            IEggEntity eggEntity, 
            IUnityEventService eventService, 
            IAtlasResources atlasResources,
            IToolsService toolsService,
            IEntityMovementInterpolator movementInterpolator) 
            : base(obj, eggEntity, eventService, atlasResources, toolsService, movementInterpolator) { }
        
        /// <summary>
        /// Overriding TextureName is the only change from the base, and the constructor passes
        /// every service to it unchanged.
        /// </summary>
        protected override string TextureName { get { return Texture; } }
    }
}
