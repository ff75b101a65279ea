/*
 * Acts as one front that hands out AudioClip instances for GUI, player, mob, weather and
 * splash-potion sounds by passing each request to a dedicated source object. The GUI source is
 * injected directly, while every other source is wrapped in Zenject's LazyInject, so it is
 * resolved only when one of its clips, or UnloadResources, first reads its Value. Mob lookups take
 * a MobType and return whatever the matching source returns. For the mob sources defined alongside
 * this class, that is null when the type has no entry. UnloadResources passes the call on to eight
 * of the lazily injected sources, so their clip containers drop loaded clips and load them again
 * on next use.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using UnityEngine;
using Zenject;

namespace Planet.Model.Audio
{
    public class Audio : IAudio
    {
        /// <summary>
        /// Speed and volume pairs grouped by sound kind: the Normal pair is 1.0 for both, hit
        /// sounds run at 0.65 speed, and both hit and step sounds play at 0.2 volume.
        /// </summary>
        public const float HitBlockSpeed = 0.65f;
        public const float HitBlockVolume = 0.2f;
        public const float NormalSpeed = 1.0f;
        public const float NormalVolume = 1.0f;
        public const float StepBlockSpeed = 1.0f;
        public const float StepBlockVolume = 0.2f;

        /// <summary>
        /// Held directly rather than lazily, so the GUI source must already exist when this object
        /// is built.
        /// </summary>
        private readonly IGuiAudio _guiAudio;
        /// <summary>
        /// Reading Value resolves the source from the container on first use and reuses that
        /// instance afterwards.
        /// </summary>
        private readonly LazyInject<IMobAttackAudio> _mobAttackAudio;
        private readonly LazyInject<IMobDieAudio> _mobDieAudio;
        private readonly LazyInject<IMobHurtAudio> _mobHurtAudio;
        private readonly LazyInject<IMobIdleAudio> _mobIdleAudio;
        private readonly LazyInject<IMobScaredAudio> _mobScaredAudio;
        private readonly LazyInject<IMobSpecificAudio> _mobSpecificAudio;
        private readonly LazyInject<IPlayerAudio> _playerAudio;
        private readonly LazyInject<ISplashPotionAudio> _splashPotionAudio;
        private readonly LazyInject<IWeatherAudio> _weatherAudio;


        public Audio(
            LazyInject<ISplashPotionAudio> splashPotionAudio,
            LazyInject<IMobHurtAudio> mobHurtAudio,
            LazyInject<IPlayerAudio> playerAudio,
            LazyInject<IMobAttackAudio> mobAttackAudio,
            LazyInject<IMobIdleAudio> mobIdleAudio,
            LazyInject<IMobSpecificAudio> mobSpecificAudio,
            LazyInject<IMobDieAudio> mobDieAudio,
            LazyInject<IMobScaredAudio> mobScaredAudio,
            LazyInject<IWeatherAudio> weatherAudio,
            IGuiAudio guiAudio
        )
        {
            _splashPotionAudio = splashPotionAudio;
            _mobHurtAudio = mobHurtAudio;
            _playerAudio = playerAudio;
            _mobAttackAudio = mobAttackAudio;
            _mobIdleAudio = mobIdleAudio;
            _mobSpecificAudio = mobSpecificAudio;
            _mobDieAudio = mobDieAudio;
            _mobScaredAudio = mobScaredAudio;
            _weatherAudio = weatherAudio;
            _guiAudio = guiAudio;
        }

        /// <summary>
        /// GUI clips are read straight from the injected source with no lazy resolution.
        /// </summary>
        public AudioClip BonusReceive => _guiAudio.Bonus;
        public AudioClip ButtonClick => _guiAudio.ButtonClick;
        /// <summary>
        /// The first read of any player clip resolves the player source.
        /// </summary>
        public AudioClip PickupBlockDrop => _playerAudio.Value.PickupBlockDrop;

        /// <summary>
        /// Passes the block material through unchanged; the player source decides which clip fits
        /// it.
        /// </summary>
        public AudioClip GetRandomDigSound(BlockMaterialType blockMaterialType)
        {
            return _playerAudio.Value.GetRandomDigSound(blockMaterialType);
        }

        public AudioClip GetRandomStepSound(BlockMaterialType blockMaterialType)
        {
            return _playerAudio.Value.GetRandomStepSound(blockMaterialType);
        }

        /// <summary>
        /// Each Value read resolves its source if it was never used, so unloading can construct
        /// sources that have not played anything yet. The GUI and splash-potion sources are not
        /// called here.
        /// </summary>
        public void UnloadResources()
        {
            _mobIdleAudio.Value.UnloadResources();
            _playerAudio.Value.UnloadResources();
            _weatherAudio.Value.UnloadResources();
            _mobAttackAudio.Value.UnloadResources();
            _mobDieAudio.Value.UnloadResources();
            _mobHurtAudio.Value.UnloadResources();
            _mobScaredAudio.Value.UnloadResources();
            _mobSpecificAudio.Value.UnloadResources();
        }

        public AudioClip DoorOpen => _playerAudio.Value.DoorOpen;
        public AudioClip DoorClose => _playerAudio.Value.DoorClose;
        public AudioClip TNTExplosion => _playerAudio.Value.TNTExplosion;
        public AudioClip BreakItem => _playerAudio.Value.BreakItem;

        public AudioClip BowShot => _playerAudio.Value.BowShot;
        public AudioClip PullingBow => _playerAudio.Value.PullingBow;
        public AudioClip Throw => _playerAudio.Value.Throw;
        public AudioClip Gurgle => _playerAudio.Value.Gurgle;
        public AudioClip WaterFlow => _playerAudio.Value.WaterFlow;
        public AudioClip LavaFlow => _playerAudio.Value.LavaFlow;

        public AudioClip PutBlock => _playerAudio.Value.PutBlock;
        public AudioClip RemoveBlock => _playerAudio.Value.RemoveBlock;
        public AudioClip PutWater => _playerAudio.Value.PutWater;
        public AudioClip RemoveWater => _playerAudio.Value.RemoveWater;
        public AudioClip PutLava => _playerAudio.Value.PutLava;
        public AudioClip RemoveLava => _playerAudio.Value.RemoveLava;
        public AudioClip JumpBegin => _playerAudio.Value.JumpBegin;
        public AudioClip JumpEnd => _playerAudio.Value.JumpEnd;
        public AudioClip PhotoShoot => _guiAudio.PhotoShoot;
        public AudioClip EnemyDying => _playerAudio.Value.EnemyDying;
        public AudioClip Suffocate => _playerAudio.Value.Suffocate;
        public AudioClip Pain => _playerAudio.Value.Pain;
        public AudioClip Slash => _playerAudio.Value.Slash;

        public AudioClip Notification => _guiAudio.Notification;
        public AudioClip Blocker => _guiAudio.Blocker;
        public AudioClip Coins => _guiAudio.Coins;

        /// <summary>
        /// Unlike the plain properties, each read calls a method on the splash-potion source, so
        /// two reads make two calls.
        /// </summary>
        public AudioClip SplashPotion => _splashPotionAudio.Value.PlaySplashPotion();
        public AudioClip SplashPotionInWater => _splashPotionAudio.Value.PlaySplashPotionInWater();


        /// <summary>
        /// Returns null for any mob type the idle source has no entry for.
        /// </summary>
        public AudioClip GetRandomIdle(MobType mobType)
        {
            return _mobIdleAudio.Value.GetRandomIdle(mobType);
        }

        /// <summary>
        /// Forwards to the attack source's GetRandomSound. The first call for a given mob type
        /// loads that type's clips.
        /// </summary>
        public AudioClip GetAttackSound(MobType mobType)
        {
            return _mobAttackAudio.Value.GetRandomSound(mobType);
        }

        public AudioClip GetRandomDie(MobType mobType)
        {
            return _mobDieAudio.Value.GetRandomSound(mobType);
        }

        public AudioClip GetRandomHurt(MobType mobType)
        {
            return _mobHurtAudio.Value.GetRandomSound(mobType);
        }

        public AudioClip GetRandomScared(MobType mobType)
        {
            return _mobScaredAudio.Value.GetRandomSound(mobType);
        }

        /// <summary>
        /// Mob-specific clips are exposed by name rather than looked up by MobType.
        /// </summary>
        public AudioClip WitchAmbient => _mobSpecificAudio.Value.WitchAmbient;
        public AudioClip WitchDrink => _mobSpecificAudio.Value.WitchDrink;
        public AudioClip WitchThrow => _mobSpecificAudio.Value.WitchThrow;
        public AudioClip EndermanPortal => _mobSpecificAudio.Value.EndermanPortal;
        public AudioClip EndermanStare => _mobSpecificAudio.Value.EndermanStare;
        public AudioClip GhastFireBall => _mobSpecificAudio.Value.GhastFireBall;
        /// <summary>
        /// The weather source is one of those that UnloadResources unloads.
        /// </summary>
        public AudioClip Rain => _weatherAudio.Value.Rain;
        public AudioClip Lightning => _weatherAudio.Value.Lightning;
        public AudioClip FireExtinguishing => _weatherAudio.Value.FireExtinguishing;
    }
}
