using System.Collections.Generic;
using Planet.Model.StatusEffects;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Survival
{
    /// <summary>
    /// Swirling haze over the screen while the player suffers from nausea; a higher level makes it
    /// thicker.
    /// </summary>
    internal class NauseaStatusEffectView : TestableComponent, INauseaStatusEffectView
    {
        private const float BaseAlpha = 0.25f;
        private const float AlphaPerLevel = 0.1f;
        private const float PulseSpeed = 2f;

        [Specify]
        private UITexture _overlay;

        private readonly IUnityEventService _eventService;

        private float _maxAlpha;

        public NauseaStatusEffectView([Resource("Prefabs/View/Game/Survival/NauseaStatusEffect", ScenePath = "UIRoot/Game")] TestableGameObject obj,
            IUIRootInheritor rootInheritor, IUnityEventService eventService) : base(obj)
        {
            _eventService = eventService;
            _overlay.SetAnchor(rootInheritor.Transform);
            _eventService.Update += EventServiceOnUpdate;
            Obj.SetActive(false);
        }

        /// <summary>
        /// Null, or an effect that has run out, takes the haze away.
        /// </summary>
        public void Update(StatusEffect statusEffect)
        {
            var active = statusEffect != null && statusEffect.TicksLeft > 0;
            _maxAlpha = active ? BaseAlpha + AlphaPerLevel * statusEffect.Level : 0f;
            Obj.SetActive(active);
        }

        public IList<IReleasable> Release()
        {
            _eventService.Update -= EventServiceOnUpdate;
            Obj.Destroy();
            return null;
        }

        private void EventServiceOnUpdate()
        {
            if (!Obj.activeSelf)
            {
                return;
            }

            // The haze swells and ebbs between half and full strength.
            _overlay.alpha = _maxAlpha * (0.75f + 0.25f * Mathf.Sin(Time.time * PulseSpeed));
        }
    }
}
