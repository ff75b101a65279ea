using Planet.Enums;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Controller.Audio
{
	/// <summary>
	/// Sound playback. Most positional methods default position to default(Vector3), which is the
	/// point (0, 0, 0) rather than "no position", so a sound at the origin and one called without a
	/// position cannot be told apart. Only PlaySuffocation takes a nullable Vector3, where null
	/// turns positional audio off. PlayLavaFlow, PlayWaterFlow, PlayRain and PlayEnemyStep require
	/// a position. PlayEnemyStep also takes the enemy id. Looping sounds have separate stop calls:
	/// StopLavaFlow, StopWaterFlow, StopRain and StopPullingBow, with StopSounds for everything.
	/// Enabled can be set from outside, and UnloadResources frees loaded audio.
	/// </summary>
	public interface IAudioController
	{
		/// <summary>
		/// Gets or sets a value indicating whether this instance is enabled.
		/// </summary>
		bool Enabled { get; set; }

		/// <summary>
		/// Plays the mob idle sound.
		/// </summary>
		void MobIdle(MobType mobType, Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the mob scared sound.
		/// </summary>
		void MobScared(MobType mobType, Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the appeared sound.
		/// </summary>
		void PlayAppeared(BlockMaterial material);
		/// <summary>
		/// Plays the attack sound.
		/// </summary>
		void PlayAttack(MobType mobType, Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the bonus receive.
		/// </summary>
		void PlayBonusReceive();
		/// <summary>
		/// Plays the range weapon shot sound.
		/// </summary>
		void PlayRangeWeaponShot();
		/// <summary>
		/// Plays the break item sound.
		/// </summary>
		void PlayBreakItem();
		/// <summary>
		/// Plays the button click sound.
		/// </summary>
		void PlayButtonClick();
		/// <summary>
		/// Plays the coins sound.
		/// </summary>
		void PlayCoins();
		/// <summary>
		/// Plays the door close sound.
		/// </summary>
		void PlayDoorClose();
		/// <summary>
		/// Plays the door open sound.
		/// </summary>
		void PlayDoorOpen();
		/// <summary>
		/// Plays the enemy dying sound.
		/// </summary>
		void PlayEnemyDying(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the enemy step sound.
		/// </summary>
		void PlayEnemyStep(long enemyId, BlockMaterial material, Vector3 position);
		/// <summary>
		/// Plays the fire extinguishing sound.
		/// </summary>
		void PlayFireExtinguishing(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the ghast fireball sound.
		/// </summary>
		void PlayGhastFireball(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the grounded sound.
		/// </summary>
		void PlayGrounded();
		/// <summary>
		/// Plays the gurgle water sound.
		/// </summary>
		void PlayGurgleWater();
		/// <summary>
		/// Plays the hit sound.
		/// </summary>
		void PlayHit(BlockMaterial material);
		/// <summary>
		/// Plays the jump sound.
		/// </summary>
		void PlayJump();
		/// <summary>
		/// Plays the lava flow sound.
		/// </summary>
		void PlayLavaFlow(Vector3 position);
		/// <summary>
		/// Plays the lightning sound.
		/// </summary>
		void PlayLightning(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the notification sound.
		/// </summary>
		void PlayNotification();
		/// <summary>
		/// Plays the pain sound.
		/// </summary>
		void PlayPain();
		/// <summary>
		/// Plays the photo shoot sound.
		/// </summary>
		void PlayPhotoShoot();
		/// <summary>
		/// Plays the pickup sound.
		/// </summary>
		void PlayPickup();
		/// <summary>
		/// Plays the pulling bow sound.
		/// </summary>
		void PlayPullingBow();
		/// <summary>
		/// Plays the put block.
		/// </summary>
		void PlayPutBlock();
		/// <summary>
		/// Plays the put lava sound.
		/// </summary>
		void PlayPutLava();
		/// <summary>
		/// Plays the put water sound.
		/// </summary>
		void PlayPutWater();
		/// <summary>
		/// Plays the rain sound.
		/// </summary>
		void PlayRain(Vector3 position);
		/// <summary>
		/// Plays the random die.
		/// </summary>
		void PlayRandomDie(MobType mobType, Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the remove block.
		/// </summary>
		void PlayRemoveBlock();
		/// <summary>
		/// Plays the remove lava sound.
		/// </summary>
		void PlayRemoveLava();
		/// <summary>
		/// Plays the remove water sound.
		/// </summary>
		void PlayRemoveWater();
		/// <summary>
		/// Plays the slash sound.
		/// </summary>
		void PlaySlash(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the splash potion sound.
		/// </summary>
		void PlaySplashPotion(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the splash potion in water sound.
		/// </summary>
		void PlaySplashPotionInWater(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the step sound.
		/// </summary>
		void PlayStep(BlockMaterial material);
		/// <summary>
		/// Plays the suffocation sound.
		/// </summary>
		/// <param name="position">Position to play the sound from. If no position is passed, then the positional audio is not used</param>
		void PlaySuffocation(Vector3? position = null);
		/// <summary>
		/// Plays throwing sound.
		/// </summary>
		void PlayThrowing();
		/// <summary>
		/// Plays the tnt explosion sound.
		/// </summary>
		void PlayTNTExplosion(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the warning sound.
		/// </summary>
		void PlayWarning();
		/// <summary>
		/// Plays the water flow sound.
		/// </summary>
		void PlayWaterFlow(Vector3 position);
		/// <summary>
		/// Plays the witch ambient sound.
		/// </summary>
		void PlayWitchAmbient(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the witch drink sound.
		/// </summary>
		void PlayWitchDrink(Vector3 position = default(Vector3));
		/// <summary>
		/// Plays the witch throw sound.
		/// </summary>
		void PlayWitchThrow(Vector3 position = default(Vector3));
		/// <summary>
		/// Stops the lava flow sound.
		/// </summary>
		void StopLavaFlow();
		/// <summary>
		/// Stops the pulling bow sound.
		/// </summary>
		void StopPullingBow();
		/// <summary>
		/// Stops the rain sound.
		/// </summary>
		void StopRain();
		/// <summary>
		/// Stops the sounds.
		/// </summary>
		void StopSounds();
		/// <summary>
		/// Stops the water flow sound.
		/// </summary>
		void StopWaterFlow();
		/// <summary>
		/// Unloads the resources.
		/// </summary>
		void UnloadResources();
	}
}
