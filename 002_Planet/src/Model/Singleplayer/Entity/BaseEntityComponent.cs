/*
 * Common base for entity components. Name is the runtime type name, so the CactusCollision
 * subclass is named "CactusCollision". Owner is set by Initialize and cleared by Release, so
 * subclasses can use it only between those calls. Release returns null.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Service.Singleplayer.Components;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class BaseEntityComponent : IEntityComponent
    {
        protected ILivingEntity Owner { get; private set; }

        protected BaseEntityComponent()
        {
            Name = GetType().Name;
        }

        #region Implementation of IEntityComponent

        public string Name { get; private set; }

        public virtual void Initialize(ILivingEntity owner)
        {
            Owner = owner;
        }

        #endregion

        #region Implementation of IReleasable

        public virtual IList<IReleasable> Release()
        {
            Owner = null;
            return null;
        }

        #endregion
    }
}
