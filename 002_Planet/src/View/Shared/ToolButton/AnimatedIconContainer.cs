/*
 * Copies the look of a set of source icon textures onto this pooled container's own sprites,
 * places the container at a source position and tweens it to a target position over half a second.
 * When the tween ends it raises AnimationFinished with itself as the argument. Initialize is the
 * call that sets up and starts each run after the container comes out of the pool. OnPutToPool
 * drops subscribers, hides the object and rewinds the tween so it can be reused. Release kills the
 * tween for good.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Planet.Tools.Extensions;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Impl;
using Zenjector.Interface;
using UnityEngine;
using Zenjector.Module;
using Zenjector;

namespace Planet.View.Shared.ToolButton
{
	public class AnimatedIconContainer : RuntimeInstantiatedItem, IAnimatedIconContainer
	{
		[Specify("FlatIconSprite")]
		private UITexture _flatIconSprite;

		[Specify("IconLeftSprite")]
		private UITexture _iconLeftSprite;

		[Specify("IconRightSprite")]
		private UITexture _iconRightSprite;

		[Specify("IconTopLeftSprite")]
		private UITexture _iconTopLeftSprite;

		[Specify("IconTopRightSprite")]
		private UITexture _iconTopRightSprite;

		[Specify("IconTopSprite")]
		private UITexture _iconTopSprite;

		[Specify("IconTopTopSprite")]
		private UITexture _iconTopTopSprite;

        public event Action<IAnimatedIconContainer> AnimationFinished;

		private readonly UITexture[] _sprites;
		private Tweener _tweener;

		public AnimatedIconContainer(
			[Resource("Prefabs/View/Shared/AnimatedIconContainer", ScenePath = "UIRoot/Game/Toolbox/Shared")] TestableGameObject obj) : base(obj)
		{
			// The array holds the child sprites that SetIconSprite searches by name, so the order
			// of its entries does not affect which sprite gets which texture.
			_sprites = new []
			{
				_flatIconSprite,
				_iconLeftSprite,
				_iconTopSprite,
				_iconRightSprite,
				_iconTopLeftSprite,
				_iconTopRightSprite,
				_iconTopTopSprite
			};

			this.SetLocalScale(Vector3.one);
		}

		public int SourceSlot { get; private set; }

		public void Initialize(UITexture[] iconTextures, Vector3 sourcePosition, Vector3 targetPosition, int sourceSlot)
		{
			SetIconSprite(iconTextures);

			Obj.SetActive(true);
			SourceSlot = sourceSlot;

			this.SetPosition(sourcePosition);

            // The tween is kept so OnPutToPool can rewind it and Release can kill it. The
            // completion callback passes this instance so a listener can tell which container
            // finished.
            _tweener = Obj.Transform.Transform.DOMove(targetPosition, 0.5f).OnComplete(() => OnAnimationFinished(this));
		}

		public void OnGetFromPool()
		{
			Enabled = true;
		}

		public virtual void OnPutToPool()
		{
            // Subscribers are cleared so a container reused from the pool cannot notify listeners
            // left over from its previous run.
            AnimationFinished = null;
			Obj.SetActive(false);
			_tweener.Rewind();
			Enabled = false;
		}

		public override IList<IReleasable> Release()
		{
			_tweener.Kill();
		    AnimationFinished = null;

			return base.Release();
		}

		private void OnAnimationFinished(IAnimatedIconContainer animatedIconContainer)
		{
		    // The delegate is copied to a local first, so an unsubscribe between the null check
		    // and the call cannot null it.
		    var handler = AnimationFinished;
            if (handler != null) handler(animatedIconContainer);
		}

		private void SetIconSprite(UITexture[] iconTextures)
		{
			// Every source texture is compared against every own sprite by object name. Textures
			// with no matching name are ignored, and any sprite whose name matches receives the
			// copy.
			for (var i = 0; i < iconTextures.Length; i++)
			{
				foreach (var sprite in _sprites)
				{
					if (iconTextures[i].name != sprite.name)
					{
						continue;
					}

					// Enabled state, material, UV rect, colour, height and local transform are
					// copied; width is left as it is.
					sprite.enabled = iconTextures[i].enabled;
					sprite.material = iconTextures[i].material;
					sprite.uvRect = iconTextures[i].uvRect;
					sprite.color = iconTextures[i].color;
					sprite.height = iconTextures[i].height;
					sprite.transform.localPosition = iconTextures[i].transform.localPosition;
					sprite.transform.localRotation = iconTextures[i].transform.localRotation;
					sprite.transform.localScale = iconTextures[i].transform.localScale;
				}
			}
		}
	}
}
