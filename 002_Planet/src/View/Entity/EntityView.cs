/*
 * Base view that mirrors one IEntity model onto a game object. The constructor subscribes to the
 * model's Grounded event and to the event service's Update, whose handler each subclass supplies.
 * Release removes both subscriptions and destroys the object. Enabled is stored on the model as
 * well as the component. The view re-raises grounding without the id, raises Attack with the model
 * id, applies impulses straight to the transform, and blends status effect colours into one potion
 * liquid colour.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Zenjector;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    public abstract class EntityView : TestableComponent, IEntityView
    {
        public event Action Grounded;

        /// <summary>
        /// Raised by AttackAnimation with the entity's id.
        /// </summary>
        public event Action<long> Attack;

        /// <summary>
        /// Raised once an impulse given through SetImpulse has been applied to the view.
        /// </summary>
        public event Action ImpulseContextComplete;

        public bool InBattle { get; set; }

        public bool InEatingProcess { get; set; }

        public IEntity Entity
        {
            get { return _model; }
        }

        /// <summary>
        /// Views without an animation controller of their own leave it null.
        /// </summary>
        public IAnimationController AnimationController { get; protected set; }

        public UnityEngine.Bounds BoundingBox
        {
            get { return _model.BoundingBox; }
        }

        /// <summary>
        /// A view without a hand holds things at its own transform.
        /// </summary>
        public virtual UnityEngine.Transform PlayerHandTransform
        {
            get { return Obj.Transform.Transform; }
        }

        public uint ImpulseFlag { get; private set; }

        protected IUnityEventService UnityEventService { get; private set; }

        /// <summary>
        /// The getter reads the model, so the model's flag is the one reported. The chained
        /// assignment writes the model first and then the component, which keeps the two in step.
        /// </summary>
        public override bool Enabled
        {
            get { return _model.Enabled; }
            set { base.Enabled = _model.Enabled = value; }
        }

        /// <summary>
        /// The previous gizmo colour is restored afterwards so that other gizmo drawing keeps its
        /// own colour.
        /// </summary>
        private void UnityEventServiceOnDrawGizmos()
        {
            var col = UnityEngine.Gizmos.color;
            UnityEngine.Gizmos.color = new UnityEngine.Color(0.42f, 0.68f, 0.82f, 1);
            UnityEngine.Gizmos.DrawWireCube(_model.BoundingBox.center, _model.BoundingBox.size);
            UnityEngine.Gizmos.color = col;
        }

        /// <summary>
        /// Maps each status effect type to a blend colour. Some entries are fixed and the rest are
        /// read from PotionHelper.InfoPotionColors by key. BOSS's entry is also the fallback for
        /// types that have no entry.
        /// </summary>
        private readonly Dictionary<protocol.pStatusEffectType, UnityEngine.Color32> _effectColors =
            new Dictionary<protocol.pStatusEffectType, UnityEngine.Color32>
            {
                {protocol.pStatusEffectType.WARM, new UnityEngine.Color32(88, 118, 83, 255)},
                {protocol.pStatusEffectType.FIRE_RESISTANCE, PotionHelper.InfoPotionColors[8193]},
                {protocol.pStatusEffectType.REGENERATION, PotionHelper.InfoPotionColors[8194]},
                {protocol.pStatusEffectType.MOVEMENT_SPEED, PotionHelper.InfoPotionColors[8195]},
                {protocol.pStatusEffectType.STRENGTH, PotionHelper.InfoPotionColors[8196]},
                {protocol.pStatusEffectType.WEAKNESS, new UnityEngine.Color32(37, 82, 165, 255)},
                {protocol.pStatusEffectType.DAMAGE_RESISTANCE, new UnityEngine.Color32(85, 29, 74, 255)},
                {protocol.pStatusEffectType.WATER_BREATHING, PotionHelper.InfoPotionColors[8194]},
                {protocol.pStatusEffectType.SLOWING, PotionHelper.InfoPotionColors[8201]},
                {protocol.pStatusEffectType.POISON, PotionHelper.InfoPotionColors[8206]},
                {protocol.pStatusEffectType.SLOWNESS, PotionHelper.InfoPotionColors[8200]},
                {protocol.pStatusEffectType.SLOW_FALLING, PotionHelper.InfoPotionColors[8202]},
                {protocol.pStatusEffectType.INVISIBILITY, PotionHelper.InfoPotionColors[8197]},
                {protocol.pStatusEffectType.ENCHANTED, PotionHelper.InfoPotionColors[8204]},
                {protocol.pStatusEffectType.HASTE, PotionHelper.InfoPotionColors[8203]},
                {protocol.pStatusEffectType.JUMP_BOOST, PotionHelper.InfoPotionColors[8205]},
                {protocol.pStatusEffectType.NIGHT_VISION, PotionHelper.InfoPotionColors[8198]},
                {protocol.pStatusEffectType.BOSS, new UnityEngine.Color32(88, 118, 83, 255)},
                {protocol.pStatusEffectType.WITHER, new UnityEngine.Color32(88, 118, 83, 255)},
                {protocol.pStatusEffectType.ABSORPTION, new UnityEngine.Color32(88, 118, 83, 255)}
            };

        protected abstract void UnityEventServiceOnUpdate();

        private readonly IEntity _model;

        /// <summary>
        /// A null model throws before any subscription is made. The two handlers added here are the
        /// ones Release removes.
        /// </summary>
        protected EntityView(TestableGameObject obj, IEntity model, IUnityEventService eventService) : base(obj)
        {
            if (model == null)
                throw new NullReferenceException("Model cannot be null");
            _model = model;
            _model.Grounded += ModelOnGrounded;

            UnityEventService = eventService;
            UnityEventService.Update += UnityEventServiceOnUpdate;
        }

        /// <summary>
        /// Returns a level-weighted average of the effect colours, where an effect of level L
        /// counts L+1 times. Example: red (255,0,0) at level 0 and blue (0,0,255) at level 1 give
        /// weights 1 and 2, so red = 1/3*255 = 85 and blue = 2/3*255 = 170, which yields
        /// (85,0,170,255). The list needs at least one effect, because wholeAmount is the divisor.
        /// </summary>
        public UnityEngine.Color32 CalcPotionLiquidColor(IList<protocol.pStatusEffect> effects)
        {
            var totalRed = .0f;
            var totalGreen = .0f;
            var totalBlue = .0f;
            var wholeAmount = .0f;
            for (var i = 0; i < effects.Count; i++)
            {
                var effect = effects[i];
                // Types missing from _effectColors take BOSS's colour instead of throwing.
                var color = _effectColors.ContainsKey(effect.type) ? _effectColors[effect.type] : _effectColors[protocol.pStatusEffectType.BOSS];
                // The +1 lets a level 0 effect still contribute with weight 1.
                var level = effect.level + 1;
                totalRed += level * color.r / 255f;
                totalGreen += level * color.g / 255f;
                totalBlue += level * color.b / 255f;
                wholeAmount += level;
            }

            // The channels were summed as 0..1 fractions, so dividing by the total weight and
            // multiplying by 255 brings them back to byte range. The byte cast then truncates.
            totalRed = totalRed / wholeAmount * 255;
            totalGreen = totalGreen / wholeAmount * 255;
            totalBlue = totalBlue / wholeAmount * 255;
            return new UnityEngine.Color32((byte) totalRed, (byte) totalGreen, (byte) totalBlue, 255);
        }

        public virtual void AttackAnimation()
        {
            if (Attack != null)
                Attack.Invoke(_model.Id);
        }

        /// <summary>
        /// A view without a death animation reports a length of zero.
        /// </summary>
        public virtual void DieAnimation(out float animationDuration)
        {
            animationDuration = 0f;
        }

        /// <summary>
        /// Takes over the id and the place of the given entity.
        /// </summary>
        public void Initiate(IEntity entity)
        {
            // Only the id goes to the model here. The position is written to the transform alone.
            _model.Id = entity.Id;
            Obj.Transform.Position = entity.Position;
        }

        /// <summary>
        /// A view that wears no armour ignores it.
        /// </summary>
        public virtual void SetArmor(ToolMaterial material, byte[] state)
        {
        }

        /// <summary>
        /// A view that holds no items ignores it.
        /// </summary>
        public virtual void SetHoldingItemSlot(int itemSlot)
        {
        }

        /// <summary>
        /// Moves the view by the impulse at once and keeps the flag for ImpulseFlag.
        /// </summary>
        public void SetImpulse(uint flag, UnityEngine.Vector3 impulse)
        {
            // The flag is stored before the event fires, so handlers already read the new
            // ImpulseFlag.
            ImpulseFlag = flag;
            Obj.Transform.Position += impulse;
            if (ImpulseContextComplete != null)
                ImpulseContextComplete.Invoke();
        }

        /// <summary>
        /// A view that does not move by itself has nothing to stop.
        /// </summary>
        public virtual void Stop()
        {
        }

        /// <summary>
        /// This goes through Enabled, so the model's flag changes along with the component.
        /// </summary>
        public void ToggleActiveState(bool state)
        {
            Enabled = state;
        }

        /// <summary>
        /// The tool end point is the hand transform's world position, with a white light colour.
        /// </summary>
        public ToolViewData GetToolViewData()
        {
            return new ToolViewData(PlayerHandTransform.position, UnityEngine.Color.white);
        }

        /// <summary>
        /// A view without a ranged weapon ignores it.
        /// </summary>
        public virtual void PlayRangeWeaponShot()
        {
        }

        /// <summary>
        /// The unsubscriptions mirror the constructor. It returns null, so no releasables are
        /// handed back.
        /// </summary>
        public virtual IList<IReleasable> Release()
        {
            _model.Grounded -= ModelOnGrounded;
            UnityEventService.Update -= UnityEventServiceOnUpdate;
            Obj.Destroy();
            return null;
        }

        /// <summary>
        /// The model supplies an id, but Grounded carries none, so the id is dropped.
        /// </summary>
        private void ModelOnGrounded(long id)
        {
            if (Grounded != null)
                Grounded.Invoke();
        }
    }
}
