/*
 * Shows a wolf mob whose collar and tail follow its taming state and whose skin comes from the
 * atlas by the color index. The collar is visible only when the wolf is not Wild and the view is
 * enabled. Once any taming is reported, the Animator's tail parameter is set to Tamed one time and
 * the collar appears. The collar also copies the tint and highlight outline applied to the body.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
	public class WolfMobView : TamableMobEntityView, IWolfMobView
	{
		/// <summary>
		/// Values match the integer the Animator reads from its TailState parameter.
		/// </summary>
		private enum TailState
		{
			Wild = 0,
			Hostile = 1,
			Tamed = 2
		}

		[Specify("Model/wolf_control/body_control/body_bone/neck_bone/collar")]
		private MeshRenderer _collarRenderer;

		private const string TailStateStr = "TailState";
		private readonly IWolfMob _wolf;

		protected override int MaxSkinIndex => 1;

	    protected override string TextureName => "Wolf";

	    public WolfMobView([Resource("Prefabs/Entity/Wolf", Name = "Wolf", ScenePath = "Entities/Mobs")] 
            TestableGameObject obj,
            IWolfMob wolfMob,
            IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, wolfMob, eventService, movementInterpolator, atlasResources)
        {
            _wolf = wolfMob;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // Example: a tamed wolf that gets enabled shows its collar, while a Wild wolf or a
                // disabled view hides it.
                _collarRenderer.gameObject.SetActive(_wolf.TamingState != TamingState.Wild && value);
            }
        }

        public override void SetColor(Color color)
        {
            base.SetColor(color);
            _collarRenderer.material.color = color;
        }

        public override void UpdateEntityInfo(pMapEntity mapEntity)
        {
            base.UpdateEntityInfo(mapEntity);

            // A color of -1 leaves the texture as it is; other values are clamped to
            // 0..MaxSkinIndex, so 0 gives skin 0 and 3 gives skin 1.
            if (mapEntity.color > -1)
            {
                var skinIndex = Mathf.Clamp(mapEntity.color, 0, MaxSkinIndex);
                ModelRenderer.material.mainTexture = AtlasResources.GetMobSkinTexture(TextureName, skinIndex);
            }

            // Any taming state other than Wild switches the tail to Tamed, but only once, when the
            // Animator is active and not already in that state.
            if (_wolf.TamingState == TamingState.Wild
                || !Animator.isActiveAndEnabled
                || Animator.GetInteger(TailStateStr) == (int)TailState.Tamed)
                return;

            Animator.SetInteger(TailStateStr, (int)TailState.Tamed);
            _collarRenderer.gameObject.SetActive(true);
        }

        public override void SetHighlight(bool state, float size)
        {
            base.SetHighlight(state, size);
            // The outline width is set only when the collar's outline shader has that property, so
            // shaders without it are left unchanged.
            _collarRenderer.material.shader = state ? OutlineShader : DefaultShader;
            
            if (state && _collarRenderer.material.HasProperty(OutlineWidth))
                _collarRenderer.material.SetFloat(OutlineWidth, size);
        }
	}
}
