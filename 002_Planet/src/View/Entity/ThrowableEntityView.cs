/*
 * Base view for thrown items that fly as projectiles and then burst into particles. Derived
 * classes supply the atlas texture name, which is applied to both the model and the particle
 * renderer. Once the particle effect plays, the model is hidden and the flight update is suspended
 * while it runs. Removal is delayed until the burst and any remaining flight ticks have had time
 * to finish.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.View.Entity.Interpolation;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	public abstract class ThrowableEntityView : ProjectileEntityView, IThrowableEntityView
	{
		[Specify("Model")]
		private GameObject _gameObject;
		private readonly IAtlasResources _atlasResources;
		[Specify("Model")]
		private Renderer _modelRenderer;
		[Specify("Particle")]
		private ParticleSystem _particle;
		[Specify("Particle")]
		private Renderer _particleRenderer;
		
		protected abstract string TextureName { get; }
		
		protected ThrowableEntityView(
			TestableGameObject obj,
			IMapEntity mapEntity,
			IUnityEventService eventService,
			IAtlasResources atlasResources,
			IToolsService toolsService,
			IEntityMovementInterpolator movementInterpolator)
			: base(obj, mapEntity, eventService, toolsService, movementInterpolator)
		{
			_atlasResources = atlasResources;
		}

		/// <summary>
		/// Particle duration in milliseconds plus 50 ms per tick of flight still left. For example,
		/// 1.5 s of particles with 4 ticks remaining gives 1500 + 200 = 1700 ms.
		/// </summary>
		public override int DelayTimeBeforeRemoval => (int) (_particle.main.duration * 1000) +
		                                              (ElapseTime < TicksSinceShot ? (int) ((TicksSinceShot - ElapseTime) * 50) : 0);

		public override void Initialize(pMapEntity mapEntity)
		{
			base.Initialize(mapEntity);
			
			SetTexture();
		}

		public override void SetColor(Color color)
		{
			_modelRenderer.material.color = color;
			_particleRenderer.material.color = color;
		}

		public override void SetStuckPosition(Vector3 position, bool shouldBeHidden = false)
		{
			base.SetStuckPosition(position, shouldBeHidden);
			PlayParticle();
		}

		/// <summary>
		/// Hides the model and starts the burst once; a burst that is already playing is not
		/// restarted.
		/// </summary>
		public void PlayParticle()
		{
			_gameObject.SetActive(false);
			if(!_particle.isPlaying)
				_particle.Play();
		}

		protected override void UnityEventServiceOnUpdate()
		{
			// While the burst plays, or when no particle system is set, the projectile does not
			// move.
			if (_particle == null || _particle.isPlaying)
				return;
			
			base.UnityEventServiceOnUpdate();
		}

		protected virtual void SetTexture()
		{
			var textureRect = _atlasResources.GetBlockTextureRect(TextureName);
			
			_modelRenderer.material.mainTextureOffset = new Vector2(textureRect.x, textureRect.y);
			_modelRenderer.material.mainTextureScale = new Vector2(textureRect.width, textureRect.height);
			
			// The particle shows the central half of the atlas cell. For a cell at (0.5, 0.25)
			// with size 0.0625, the offset becomes (0.515625, 0.265625) and the scale 0.03125.
			_particleRenderer.material.mainTextureOffset = new Vector2(textureRect.x + textureRect.width * 0.25f, textureRect.y + textureRect.height * 0.25f);
			_particleRenderer.material.mainTextureScale = _modelRenderer.material.mainTextureScale * 0.5f;
		}
	}
}
