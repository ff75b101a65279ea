/*
 * Pool of enemy views built on the generic entity pool. Enemies are added from a pPlayer, together
 * with a shadow projector flag and a FriendshipStatus. They are then updated from pPlayer and
 * moved by PlayerMoveEvent messages. They can also be given actions, sounds and damage.
 */
using System;
using Planet.Enums;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
	public interface IEnemyPool : IEntityPoolBase<IEnemyView>
	{
		event Action<long, Vector3i, bool> KillerDataUpdated;
		/// <summary>
		/// Adding and updating both take the protobuf pPlayer; only adding also takes the shadow
		/// and friendship settings.
		/// </summary>
		void AddEnemy(pPlayer player, bool enableShadowProjector, FriendshipStatus friendshipStatus);
		bool MakeAction(long id, ActionType actionType);
		void MoveEntity(PlayerMoveEvent playerMoveEvent);
		void PlaySoundOnEnemy(long id, AudioClip audioClip, float soundVolume);
		/// <summary>
		/// Takes the view object itself rather than its id, along with the striker's id and whether
		/// the hit is fatal.
		/// </summary>
		void TakeDamage(IEnemyView enemyView, long strikerId, bool isFatal);
		void UpdateEnemy(pPlayer player);
	}
}
