/*
 * Third-person player view that wires one shared player body into the camera view and the
 * animation view. It exposes that body's head and root transforms, forwards skin changes to the
 * body, and adds the body to what is released with the view.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using UnityEngine;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Entity
{
	public class TPPlayerView : PlayerView
	{
		private readonly IPlayerBody _playerBody;
		public TPPlayerView(
			IPlayer player,
			IPlayerEntity playerEntity,
			IPlayerMoveComponent playerMoveComponent,
			IUnityEventService unityEventService,
			IGenericFactory<IPlayerDeath> playerDeathFactory,
			IPlayerCameraView cameraView,
			IAnimationView animationView,
			IPlayerBody playerBody) :
			base(player, playerEntity, playerMoveComponent, unityEventService, playerDeathFactory)
		{
			_playerBody = playerBody;
			
			// The body model is parented under the player entity's game object so that it moves
			// with the entity.
			_playerBody.SetParentTransform(playerEntity.Obj.Transform.Transform.gameObject);

			PlayerCameraView = cameraView;
			PlayerCameraView.SetPlayerBody(_playerBody);
			PlayerRendererView = animationView;
			PlayerRendererView.SetPlayerBody(_playerBody);

			Head = new UnityTransform(_playerBody.Head.gameObject);
			Body = _playerBody.Obj.Transform;
		}

		
		public override void ChargingRangeWeapon()
		{
			// The body snaps to the player's yaw before charging starts, so the shot lines up with
			// where the player looks.
			Body.LocalRotation = Quaternion.AngleAxis(Player.Rotation.y, Vector3.up);
			
			base.ChargingRangeWeapon();
		}


		public override IList<IReleasable> Release()
		{
			var list = base.Release();
			
			// The body is added after the base list, so it is released together with the view's
			// other resources.
			list.Add(_playerBody);

			return list;
		}

		public override void SetPlayerModelSkin(Texture texture)
		{
			_playerBody.SetPlayerModelSkin(texture);
		}

		/// <summary>
		/// The base animation runs first; the death effect then gets the camera and body and plays
		/// relative to the killer's position.
		/// </summary>
		public override void StartDieAnimation()
		{
			base.StartDieAnimation();
			
			PlayerDeath.Init(Camera, _playerBody);
			PlayerDeath.StartDieAnimation(KillerPosition);
		}
	}
}
