/*
 * Base for pooled status effect icons. Initialize attaches the item under its parent with a name
 * taken from the model, then Update points the icon at a sprite built from the effect type,
 * renames the object and stores the model. The pool hooks enable the item on get, and on put they
 * reset the icon tint and disable it.
 */
using Planet.Model.StatusEffects;
using Planet.Tools.Extensions;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Shared.StatusEffectItem
{
    abstract class StatusEffectItemBase : RuntimeInstantiatedItem, IStatusEffectItemBase
    {
        [Specify]
        protected virtual UISprite Icon { get; set; }

        protected StatusEffectItemBase(TestableGameObject obj) : base(obj) {}

        public virtual float Height
        {
            get {
                return Icon.height;
            }
        }

        public Planet.Model.StatusEffects.StatusEffect Model { get; protected set; }

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public virtual void OnPutToPool()
        {
            // Restoring white keeps a reused icon from carrying over a tint applied while it was
            // last in use.
            Icon.color = Color.white;
            Enabled = false;
        }

        public void Initialize(ITransform parent, Planet.Model.StatusEffects.StatusEffect model)
        {
            Initialize(parent, model.ToString());
            Update(model);
        }

        public virtual void Update(Planet.Model.StatusEffects.StatusEffect statusEffect)
        {
            // The sprite name is "StatusEffect/" followed by the camel-cased effect type, so an
            // atlas sprite must exist under that path for each type.
            Icon.spriteName = "StatusEffect/" + statusEffect.Type.ToCamelCase();
            Obj.name = statusEffect.ToString();
            Model = statusEffect;
        }
    }
}
