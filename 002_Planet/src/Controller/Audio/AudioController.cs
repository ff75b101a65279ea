/*
 * Maps game events to sounds: each public method fetches a clip from the IAudio clip source and
 * hands it to the IAudioService, either as a 2D sound or as a positioned sound. The Enabled flag
 * gates playback in most methods, but a few, including the stop and unload calls, act regardless
 * of it. Step and dig sounds go through two private helpers that fall back to Iron material clips
 * when the block's material has none, and they return the float the service gives back.
 * PlayEnemyStep stores that return value as a clip length in a per-enemy dictionary, so one
 * enemy's next step waits until its previous step clip has finished.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Audio;
using Planet.Model.Map.Block.Material;
using Planet.Model.Options;
using Planet.Service.Audio;
using UnityEngine;

namespace Planet.Controller.Audio
{
	public class AudioController : IAudioController
	{
		/// <summary>
		/// Per enemy id, the Time.realtimeSinceStartup value at which that enemy's last step clip
		/// ends; entries are created on an enemy's first step.
		/// </summary>
		private readonly Dictionary<long, float> _enemyStepClipEndTime = new Dictionary<long, float>();

		private readonly IAudio _audio;
		private readonly IAudioService _audioService;
		private readonly IOptions _options;

		/// <summary>
		/// The constructor sets this to true; when false, gated methods return without touching the
		/// service.
		/// </summary>
		public bool Enabled { get; set; }

		public AudioController(IAudioService audioService, IAudio audio, IOptions options)
		{
			_audioService = audioService;
			_audio = audio;
			_options = options;
			Enabled = true;
		}

		public void MobIdle(MobType mobType, Vector3 position = new Vector3())
		{
			if (!Enabled) return;

			var clip = _audio.GetRandomIdle(mobType);
			
			// The final argument is 60 for a Ghast and 15 for every other mob, and nothing plays
			// when the mob has no idle clip.
			if (clip != null)
				_audioService.PlaySoundAudioClip(clip, position, false, null, 0, 1, mobType==MobType.Ghast?60:15);
		}

		public void MobScared(MobType mobType, Vector3 position = new Vector3())
		{
			if (!Enabled) return;

			// The listed mobs use their hurt clip as the scared sound, and every other mob uses
			// its own scared clip; in both branches a null clip plays nothing.
			switch (mobType)
			{
				case MobType.Zombie:
				case MobType.ZombieBaby:
				case MobType.Spider:
				case MobType.Creeper:
				case MobType.Rabbit:
				case MobType.Witch:
				case MobType.Ocelot:
				case MobType.OcelotKitten:
				case MobType.Enderman:
				case MobType.Wolf:
				case MobType.Wolfling:
				case MobType.ZombiePigman:
				case MobType.Ghast:
				case MobType.ZombiePigmanBaby:
					var clip = _audio.GetRandomHurt(mobType);
					
					if (clip != null)
						_audioService.PlaySoundAudioClip(clip, position, false, null, 0, 1, 15);
					
					break;
				default:
					var clip2 = _audio.GetRandomScared(mobType);
					
					if (clip2 != null)
						_audioService.PlaySoundAudioClip(clip2, position, false, null, 0, 1, 15);
					break;
			}
		}

		public void PlayAppeared(BlockMaterial blockId)
		{
			if (!Enabled) return;
			PlayStepMaterialRandomSound(blockId, 1, 1);
		}

		public void PlayAttack(MobType mobType, Vector3 position = new Vector3())
		{
			// The clip is looked up even when disabled, and only playback depends on Enabled.
			var clip = _audio.GetAttackSound(mobType);
			
			if (Enabled && clip!=null)
				_audioService.PlaySoundAudioClip(clip, position, false, null, 0, 1, 15);
		}

		/// <summary>
		/// There is no Enabled check here, so this sound plays even while the controller is
		/// disabled.
		/// </summary>
		public void PlayBonusReceive()
		{
			_audioService.Play2DSoundAudioClip(_audio.BonusReceive);
		}

		/// <summary>
		/// Not gated by Enabled.
		/// </summary>
		public void PlayRangeWeaponShot()
		{
			_audioService.Play2DSoundAudioClip(_audio.BowShot);
		}

		public void PlayBreakItem()
		{
			_audioService.Play2DSoundAudioClip(_audio.BreakItem);
		}

		public void PlayButtonClick()
		{
			_audioService.Play2DSoundAudioClip(_audio.ButtonClick);
		}

		public void PlayCoins()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.Coins);
		}

		public void PlayDoorClose()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.DoorClose);
		}

		public void PlayDoorOpen()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.DoorOpen);
		}

		public void PlayEnemyDying(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.EnemyDying, position, false, null, 0, 1, 15);
		}

		/// <summary>
		/// Throttles steps per enemy: if enemy 7 steps at realtime 10.0 and the service returns
		/// 0.4, the end time becomes 10.4, and calls for enemy 7 before then return early. The
		/// method itself does not check Enabled.
		/// </summary>
		public void PlayEnemyStep(long enemyId, BlockMaterial material, Vector3 position)
		{
			// The first call for an id seeds 0, so the comparison below lets that first step play.
			if(!_enemyStepClipEndTime.ContainsKey(enemyId))
				_enemyStepClipEndTime[enemyId] = 0;

			if (_enemyStepClipEndTime[enemyId] > Time.realtimeSinceStartup) return;
			
			// Volume is 0.2 times the user's sound volume, positioned in 3D. If the helper returns
			// 0 (disabled or no clip), the end time becomes now, and the next call is allowed to
			// try again.
			float length = PlayStepMaterialRandomSound(material, 0.2f*_options.SoundVolume, 1, position, true);
			_enemyStepClipEndTime[enemyId] = Time.realtimeSinceStartup + length;
		}

		public void PlayFireExtinguishing(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.FireExtinguishing, position, false, null, 0, 1, 15);
		}

		public void PlayGhastFireball(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.GhastFireBall, position, false, null, 0, 1, 15);
		}

		public void PlayGrounded()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.JumpEnd);
		}

		public void PlayGurgleWater()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.Gurgle);
		}

		public void PlayHit(BlockMaterial material)
		{
			if (!Enabled) return;
			// Hits reuse dig clips, played in 2D at 0.65 speed and 0.2 times the option volume.
			PlayDigMaterialRandomSound(material, 0.2f * _options.SoundVolume, 0.65f);
		}

		public void PlayJump()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.JumpBegin);
		}

		public void PlayLavaFlow(Vector3 position)
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.LavaFlow, position, false, null, 0, 1, 15);
		}

		public void PlayLightning(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			// Lightning passes 100 as the final argument, where most positioned sounds here pass
			// 15.
			_audioService.PlaySoundAudioClip(_audio.Lightning, position, false, null, 0, 1, 100);
		}

		public void PlayNotification()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.Notification);
		}

		public void PlayPain()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.Pain);
		}

		public void PlayPhotoShoot()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.PhotoShoot);
		}

		public void PlayPickup()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.PickupBlockDrop);
		}

		/// <summary>
		/// Not gated by Enabled, so the bow-pull sound can start while disabled; StopPullingBow
		/// ends it.
		/// </summary>
		public void PlayPullingBow()
		{
			_audioService.Play2DSoundAudioClip(_audio.PullingBow);
		}

		public void PlayPutBlock()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.PutBlock);
		}

		public void PlayPutLava()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.PutLava);
		}

		public void PlayPutWater()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.PutWater);
		}

		public void PlayRain(Vector3 position)
		{
			// This call is not gated by Enabled, and it is the only one that passes true as the
			// third argument; StopRain stops it.
			_audioService.PlaySoundAudioClip(_audio.Rain, position, true, null, 0, 1, 15);
		}

		public void PlayRandomDie(MobType mobType, Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			var clip = _audio.GetRandomDie(mobType);
			_audioService.PlaySoundAudioClip(clip, position, false, null, 0, 1, 15);
		}

		public void PlayRemoveBlock()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.RemoveBlock);
		}

		public void PlayRemoveLava()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.RemoveLava);
		}

		public void PlayRemoveWater()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.RemoveWater);
		}
        
		public void PlaySlash(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.Slash, position, false, null, 0, 1, 15);
		}

		public void PlaySplashPotion(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.SplashPotion, position, false, null, 0, 1, 15);
		}

		public void PlaySplashPotionInWater(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.SplashPotionInWater, position, false, null, 0, 1, 15);
		}

		public void PlayStep(BlockMaterial material)
		{
			if (!Enabled) return;
			// A normal step is played in 2D at 0.2 times the option volume, unlike PlayAppeared,
			// which plays at a fixed volume of 1.
			PlayStepMaterialRandomSound(material, 0.2f * _options.SoundVolume, 1);
		}

		public void PlaySuffocation(Vector3? position = null)
		{
			if (!Enabled) return;
			// Without a position the sound is played in 2D; with one, it is placed at that point.
			if (position == null)
				_audioService.Play2DSoundAudioClip(_audio.Suffocate);
			else
				_audioService.PlaySoundAudioClip(_audio.Suffocate, position.GetValueOrDefault(), false, null, 0, 1, 15);
		}

		public void PlayThrowing()
		{
			// Not gated by Enabled.
			_audioService.Play2DSoundAudioClip(_audio.Throw);
		}

		public void PlayTNTExplosion(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.TNTExplosion, position, false, null, 0, 1, 15);
		}

		public void PlayWarning()
		{
			if (!Enabled) return;
			_audioService.Play2DSoundAudioClip(_audio.Blocker);
		}

		public void PlayWaterFlow(Vector3 position)
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.WaterFlow, position, false, null, 0, 1, 15);
		}
		
		public void PlayWitchAmbient(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.WitchAmbient, position, false, null, 0, 1, 15);
		}

		public void PlayWitchDrink(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.WitchDrink, position, false, null, 0, 1, 15);
		}

		public void PlayWitchThrow(Vector3 position = new Vector3())
		{
			if (!Enabled) return;
			_audioService.PlaySoundAudioClip(_audio.WitchThrow, position, false, null, 0, 1, 15);
		}

		public void StopLavaFlow()
		{
			// Stop calls skip the Enabled check, so sounds started before the controller was
			// disabled can still be stopped.
			_audioService.StopAudioClip(_audio.LavaFlow);
		}

		public void StopPullingBow()
		{
			_audioService.StopAudioClip(_audio.PullingBow);
		}

		public void StopRain()
		{
			_audioService.StopAudioClip(_audio.Rain);
		}

		public void StopSounds()
		{
			_audioService.StopSounds();
		}

		public void StopWaterFlow()
		{
			_audioService.StopAudioClip(_audio.WaterFlow);
		}
		
		public void UnloadResources()
		{
			// Service resources are released before the clip source's resources.
			_audioService.UnloadResources();
			_audio.UnloadResources();
		}

		/// <summary>
		/// Picks a random dig clip for the material type, retries with Iron when none is found, and
		/// returns 0 when disabled or both lookups fail. Otherwise it returns the service's result,
		/// choosing positioned playback when is3D is true and 2D playback when it is false.
		/// </summary>
		private float PlayDigMaterialRandomSound(BlockMaterial material, float volume, float speed, Vector3 position = new Vector3(), bool is3D = false)
		{
			if (!Enabled) return 0;
			var clip = _audio.GetRandomDigSound(material.MaterialType);
			if (clip == null)
				clip = _audio.GetRandomDigSound(BlockMaterialType.Iron);

			if (clip == null) return 0;
				
			if (is3D)
				return _audioService.PlaySoundAudioClip(clip, position, false, volume, 0, speed, 15);
			
			return _audioService.Play2DSoundAudioClip(clip, false, volume, 0, speed);
		}

		/// <summary>
		/// Same selection as the dig helper, but using step clips. Its return value is what
		/// PlayEnemyStep adds to the current time to throttle steps, so 0 means no wait.
		/// </summary>
		private float PlayStepMaterialRandomSound(BlockMaterial material, float volume, float speed, Vector3 position = new Vector3(), bool is3D = false)
		{
			if (!Enabled) return 0;

			var audioClip = _audio.GetRandomStepSound(material.MaterialType);
			
			if (audioClip == null)
				audioClip = _audio.GetRandomStepSound(BlockMaterialType.Iron);

			if (audioClip == null) return 0;

			if (is3D)
				return _audioService.PlaySoundAudioClip(audioClip, position, false, volume, 0, speed, 15);
			
			return _audioService.Play2DSoundAudioClip(audioClip, false, volume, 0, speed);
		}
	}

}
