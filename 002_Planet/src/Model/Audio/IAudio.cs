/*
 * Declares one combined audio facade. It exposes fixed clips for GUI, player actions, entities,
 * weather and fluids as read-only properties, and methods that pick a clip by MobType or
 * BlockMaterialType. Many members share names with the narrower interfaces in this namespace, such
 * as BowShot, Gurgle, WitchThrow, Rain and ButtonClick. UnloadResources is the single release
 * member declared for all of them.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Audio
{
	public interface IAudio
	{
		AudioClip BonusReceive
		{
			get;
		}
		AudioClip ButtonClick
		{
			get;
		}
		AudioClip PickupBlockDrop
		{
			get;
		}
		AudioClip SplashPotion
		{
			get;
		}
		AudioClip SplashPotionInWater
		{
			get;
		}
		/// <summary>
		/// Of the per-mob getters, only GetAttackSound lacks the GetRandom prefix. Like the others,
		/// it takes just a MobType.
		/// </summary>
		AudioClip GetAttackSound(MobType mobType);
		AudioClip GetRandomDie(MobType mobType);
		/// <summary>
		/// Dig and step clips are chosen by block material rather than by block, so blocks that
		/// share a material share sounds.
		/// </summary>
		AudioClip GetRandomDigSound(BlockMaterialType blockMaterialType);
		AudioClip GetRandomHurt(MobType mobType);
		AudioClip GetRandomIdle(MobType mobType);
		AudioClip GetRandomStepSound(BlockMaterialType blockMaterialType);
		void UnloadResources();

		#region GUI Audio
		AudioClip Gurgle
		{
			get;
		}
		AudioClip WaterFlow
		{
			get;
		}
		AudioClip LavaFlow
		{
			get;
		}
		AudioClip PutBlock
		{
			get;
		}
		AudioClip RemoveBlock
		{
			get;
		}
		AudioClip DoorOpen
		{
			get;
		}
		AudioClip DoorClose
		{
			get;
		}
		AudioClip TNTExplosion
		{
			get;
		}
		AudioClip FireExtinguishing
		{
			get;
		}
		AudioClip BreakItem
		{
			get;
		}
		AudioClip BowShot
		{
			get;
		}
		AudioClip PullingBow
		{
			get;
		}
		AudioClip Throw
		{
			get;
		}
		AudioClip JumpBegin
		{
			get;
		}
		AudioClip JumpEnd
		{
			get;
		}
		AudioClip PhotoShoot
		{
			get;
		}
		AudioClip EnemyDying
		{
			get;
		}
		AudioClip Suffocate
		{
			get;
		}
		AudioClip Pain
		{
			get;
		}
		AudioClip Slash
		{
			get;
		}
		AudioClip Notification
		{
			get;
		}
		AudioClip Blocker
		{
			get;
		}
		AudioClip Coins
		{
			get;
		}
		#endregion


		#region Entities Audio
		AudioClip GhastFireBall
		{
			get;
		}
		AudioClip WitchAmbient
		{
			get;
		}
		AudioClip WitchDrink
		{
			get;
		}
		AudioClip WitchThrow
		{
			get;
		}
		AudioClip EndermanPortal
		{
			get;
		}
		AudioClip EndermanStare
		{
			get;
		}
		/// <summary>
		/// GetRandomScared is declared in the entities region, apart from the other MobType
		/// getters. Its signature matches theirs.
		/// </summary>
		AudioClip GetRandomScared(MobType mobType);
		#endregion


		#region Weather
		AudioClip Rain
		{
			get;
		}
		AudioClip Lightning
		{
			get;
		}
		#endregion


		AudioClip PutWater
		{
			get;
		}
		AudioClip RemoveWater
		{
			get;
		}
		AudioClip PutLava
		{
			get;
		}
		AudioClip RemoveLava
		{
			get;
		}
	}
}
