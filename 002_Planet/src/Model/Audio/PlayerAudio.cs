/*
 * Holds the player's sound effects in two kinds of storage: per-material step and dig containers
 * kept in two dictionaries, and one container field per fixed action such as jumping, doors, bows,
 * and placing or removing blocks, water and lava. The constructor fills the dictionaries, and
 * several materials point at the same shared container instance. Each property and both lookup
 * methods return RandomClip from a single container, and UnloadResources walks both dictionaries
 * before unloading each field by hand. The class implements IPlayerAudio directly rather than
 * deriving from ManagedAudio, so its UnloadResources is not an override.
 */
using System.Collections.Generic;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Audio
{
    /// <summary>
    /// Represents various sounds for a certain class, implements <see cref="IPlayerAudio"/>.
    /// </summary>
    public class PlayerAudio : IPlayerAudio
    {
        /// <summary>
        /// Contains the various walking sounds for the player.
        /// </summary>
        private readonly Dictionary<BlockMaterialType, AudioClipContainer> _walkAudio = new Dictionary<BlockMaterialType, AudioClipContainer>();
       
        /// <summary>
        /// Contains the various digging sounds for the player.
        /// </summary>
        private readonly Dictionary<BlockMaterialType, AudioClipContainer> _digAudio = new Dictionary<BlockMaterialType, AudioClipContainer>();
       
        /// <summary>
        /// Contains the pain sounds.
        /// </summary>
        private readonly AudioClipContainer _pain = new AudioClipContainer("Audio", 9, "Pain0");
      
        /// <summary>
        /// Contains the enemy dying sound.
        /// </summary>
        private readonly AudioClipContainer _enemyDying = new AudioClipContainer("Audio/enemyDying");
       
        /// <summary>
        /// Contains the bow shot sound.
        /// </summary>
        private readonly AudioClipContainer _bowShot = new AudioClipContainer("Audio/BowShot");
       
        /// <summary>
        /// Contains the suffocate sound.
        /// </summary>
        private readonly AudioClipContainer _suffocate = new AudioClipContainer("Audio/suffocate");
       
        /// <summary>
        /// Contains the pulling bow sound.
        /// </summary>
        private readonly AudioClipContainer _pullingBow = new AudioClipContainer("Audio/PullingBow");
       
        /// <summary>
        /// Contains the gurgle sound.
        /// </summary>
        private readonly AudioClipContainer _gurgle = new AudioClipContainer("Audio/gurgle");
       
        /// <summary>
        /// Contains the door close sound.
        /// </summary>
        private readonly AudioClipContainer _doorClose = new AudioClipContainer("Audio/door_close");
       
        /// <summary>
        /// Contains the door open sound.
        /// </summary>
        private readonly AudioClipContainer _doorOpen = new AudioClipContainer("Audio/door_open");
      
        /// <summary>
        /// Contains the pickup block drop sound.
        /// </summary>
        private readonly AudioClipContainer _pickupBlockDrop = new AudioClipContainer("Audio/pop");
      
        /// <summary>
        /// Contains the slash sound.
        /// </summary>
        private readonly AudioClipContainer _slash = new AudioClipContainer("Audio/slash");
      
        /// <summary>
        /// Contains the throw sound.
        /// </summary>
        private readonly AudioClipContainer _throw = new AudioClipContainer("Audio/Throwing");
      
        /// <summary>
        /// Contains the tnt explosion sound.
        /// </summary>
        private readonly AudioClipContainer _tntExplosion = new AudioClipContainer("Audio/tnt_explosion");
     
        /// <summary>
        /// Contains the jump begin sound.
        /// </summary>
        private readonly AudioClipContainer _jumpBegin = new AudioClipContainer("Audio/jump");
       
        /// <summary>
        /// Contains the jump end sound.
        /// </summary>
        private readonly AudioClipContainer _jumpEnd = new AudioClipContainer("Audio/grounded");
      
        /// <summary>
        /// Contains the put block sound.
        /// </summary>
        private readonly AudioClipContainer _putBlock = new AudioClipContainer("Audio/Blocks/PutBlock");
       
        /// <summary>
        /// Contains the remove block sound.
        /// </summary>
        private readonly AudioClipContainer _removeBlock = new AudioClipContainer("Audio/Blocks/RemoveBlock");
       
        /// <summary>
        /// Contains the lava sound.
        /// </summary>
        private readonly AudioClipContainer _lava = new AudioClipContainer("Audio/lava");
       
        /// <summary>
        /// Contains the water sound.
        /// </summary>
        private readonly AudioClipContainer _water = new AudioClipContainer("Audio/water");
      
        /// <summary>
        /// Contains the put water sound.
        /// </summary>
        private readonly AudioClipContainer _putWater = new AudioClipContainer("Audio/Blocks/PutWater");
       
        /// <summary>
        /// Contains the remove water sound.
        /// </summary>
        private readonly AudioClipContainer _removeWater = new AudioClipContainer("Audio/Blocks/RemoveWater");
      
        /// <summary>
        /// Contains the put lava sound.
        /// </summary>
        private readonly AudioClipContainer _putLava = new AudioClipContainer("Audio/Blocks/PutLava");
       
        /// <summary>
        /// Contains the remove lava sound.
        /// </summary>
        private readonly AudioClipContainer _removeLava = new AudioClipContainer("Audio/Blocks/RemoveLava");
      
        /// <summary>
        /// Contains the break item sound.
        /// </summary>
        private readonly AudioClipContainer _breakItem = new AudioClipContainer("Audio/BreakItem");
    
        /// <inheritdoc />
        public AudioClip BowShot
        {
            // Every clip property goes back to its container on each read instead of caching a
            // clip, so callers get whatever RandomClip yields at that moment.
            get => _bowShot.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip BreakItem
        {
            // BreakItem has its own container and does not depend on any block material.
            get => _breakItem.RandomClip;
        }
        
        /// <inheritdoc />
        public AudioClip DoorClose
        {
            get => _doorClose.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip DoorOpen
        {
            get => _doorOpen.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip EnemyDying
        {
            get => _enemyDying.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Gurgle
        {
            get => _gurgle.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip JumpBegin
        {
            // JumpBegin and JumpEnd read two separate containers, with the end sound coming from
            // the grounded path, so the landing clip is chosen independently of the takeoff clip.
            get => _jumpBegin.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip JumpEnd
        {
            get => _jumpEnd.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip LavaFlow
        {
            // LavaFlow and WaterFlow read the general lava and water containers, which are
            // distinct from the put and remove containers for the same liquids.
            get => _lava.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Pain
        {
            // Pain reads the container built with a count of nine, the largest count passed to any
            // of the player's containers.
            get => _pain.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip PickupBlockDrop
        {
            get => _pickupBlockDrop.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip PullingBow
        {
            get => _pullingBow.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip PutBlock
        {
            // PutBlock and RemoveBlock do not vary by material; material-specific sounds come only
            // from GetRandomDigSound and GetRandomStepSound.
            get => _putBlock.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip PutLava
        {
            get => _putLava.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip PutWater
        {
            get => _putWater.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip RemoveBlock
        {
            get => _removeBlock.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip RemoveLava
        {
            get => _removeLava.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip RemoveWater
        {
            get => _removeWater.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Slash
        {
            get => _slash.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Suffocate
        {
            get => _suffocate.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Throw
        {
            get => _throw.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip TNTExplosion
        {
            get => _tntExplosion.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip WaterFlow
        {
            get => _water.RandomClip;
        }
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PlayerAudio()
        {
            // Each grass container is built once, and that same instance is registered under
            // Grass, Tnt, Leaves and Plants, so these four materials share one walk container and
            // one dig container.
            AudioClipContainer grassWalk = new AudioClipContainer("Audio/Blocks/Grass/walk", 5, "0");
            AudioClipContainer grassDig = new AudioClipContainer("Audio/Blocks/Grass/dig", 3, "0");
            // Walk and dig entries are added in pairs, so every material registered here has both
            // a step sound and a dig sound. Because Add throws on a repeated key, a material can
            // appear only once in each dictionary.
            _walkAudio.Add(BlockMaterialType.Grass, grassWalk);
            _digAudio.Add(BlockMaterialType.Grass, grassDig);
            _walkAudio.Add(BlockMaterialType.Tnt, grassWalk);
            _digAudio.Add(BlockMaterialType.Tnt, grassDig);
            _walkAudio.Add(BlockMaterialType.Leaves, grassWalk);
            _digAudio.Add(BlockMaterialType.Leaves, grassDig);
            _walkAudio.Add(BlockMaterialType.Plants, grassWalk);
            _digAudio.Add(BlockMaterialType.Plants, grassDig);


            // The glass containers also serve Ice. Glass walking is built with a count of two and
            // glass digging with a count of three.
            AudioClipContainer glassWalk = new AudioClipContainer("Audio/Blocks/Glass/walk", 2, "0");
            AudioClipContainer glassDig = new AudioClipContainer("Audio/Blocks/Glass/dig", 3, "0");
            _walkAudio.Add(BlockMaterialType.Glass, glassWalk);
            _digAudio.Add(BlockMaterialType.Glass, glassDig);
            _walkAudio.Add(BlockMaterialType.Ice, glassWalk);
            _digAudio.Add(BlockMaterialType.Ice, glassDig);
            
            // Wood walking uses the single-path constructor, while wood digging uses the counted
            // form with two. Neither wood container is shared with another material.
            _walkAudio.Add(BlockMaterialType.Wood, new AudioClipContainer("Audio/Blocks/Wood/walk/01"));
            _digAudio.Add(BlockMaterialType.Wood, new AudioClipContainer("Audio/Blocks/Wood/dig", 2, "0"));
                   
            // The gravel containers serve both Ground and Clay, each built with a count of four.
            AudioClipContainer gravelWalk = new AudioClipContainer("Audio/Blocks/Gravel/walk", 4, "0");
            AudioClipContainer gravelDig = new AudioClipContainer("Audio/Blocks/Gravel/dig", 4, "0");
            _walkAudio.Add(BlockMaterialType.Ground, gravelWalk);
            _digAudio.Add(BlockMaterialType.Ground, gravelDig);            
            _walkAudio.Add(BlockMaterialType.Clay, gravelWalk);
            _digAudio.Add(BlockMaterialType.Clay, gravelDig);
            
            // The cloth containers are reused for Cactus, so any change to these paths also
            // changes cactus sounds.
            AudioClipContainer clothWalk = new AudioClipContainer("Audio/Blocks/Cloth/walk", 2, "0");
            AudioClipContainer clothDig = new AudioClipContainer("Audio/Blocks/Cloth/dig", 3, "0");
            _walkAudio.Add(BlockMaterialType.Cloth, clothWalk);
            _digAudio.Add(BlockMaterialType.Cloth, clothDig);
            _walkAudio.Add(BlockMaterialType.Cactus, clothWalk);
            _digAudio.Add(BlockMaterialType.Cactus, clothDig);
            
            // The stone containers cover both Rock and Iron, so those two materials always sound
            // the same.
            AudioClipContainer stoneWalk = new AudioClipContainer("Audio/Blocks/Stone/walk", 4, "0");
            AudioClipContainer stoneDig = new AudioClipContainer("Audio/Blocks/Stone/dig", 4, "0");
            _walkAudio.Add(BlockMaterialType.Rock, stoneWalk);
            _digAudio.Add(BlockMaterialType.Rock, stoneDig);
            _walkAudio.Add(BlockMaterialType.Iron, stoneWalk);
            _digAudio.Add(BlockMaterialType.Iron, stoneDig);
            
            // Sand's containers are built inline because no other material shares them.
            _walkAudio.Add(BlockMaterialType.Sand, new AudioClipContainer("Audio/Blocks/Sand/walk", 3, "0"));
            _digAudio.Add(BlockMaterialType.Sand, new AudioClipContainer("Audio/Blocks/Sand/dig", 2, "0"));

            AudioClipContainer snowWalk = new AudioClipContainer("Audio/Blocks/Snow/walk", 3, "0");
            // Snow digging uses the single-path form, unlike the counted snow walk container. Both
            // snow containers are shared with CraftedSnow.
            AudioClipContainer snowDig = new AudioClipContainer("Audio/Blocks/Snow/dig01");
            _walkAudio.Add(BlockMaterialType.Snow, snowWalk);
            _digAudio.Add(BlockMaterialType.Snow, snowDig);
            _walkAudio.Add(BlockMaterialType.CraftedSnow, snowWalk);
            _digAudio.Add(BlockMaterialType.CraftedSnow, snowDig);
            
            // Water uses the same steps_water path for walking and digging, but through two
            // separate container instances. Each instance keeps its own state, and each is
            // unloaded in its own loop below.
            AudioClipContainer waterWalk = new AudioClipContainer("Audio/steps_water");
            AudioClipContainer waterDig = new AudioClipContainer("Audio/steps_water");
            _walkAudio.Add(BlockMaterialType.Water, waterWalk);
            _digAudio.Add(BlockMaterialType.Water, waterDig);
        }
        
        /// <inheritdoc />
        public AudioClip GetRandomDigSound(BlockMaterialType materialType)
        {
            // Any material not added in the constructor returns null instead of throwing, so
            // callers must check the result before playing it. For example, Rock resolves to the
            // shared stone dig container, while an unregistered material gives null.
            return _digAudio.ContainsKey(materialType) ? _digAudio[materialType].RandomClip : null;
        }

        /// <inheritdoc />
        public AudioClip GetRandomStepSound(BlockMaterialType materialType)
        {
            // This is the same lookup over the walk dictionary. For example, Tnt resolves to the
            // shared grass walk container.
            return _walkAudio.ContainsKey(materialType) ? _walkAudio[materialType].RandomClip : null;
        }

        /// <inheritdoc />
        public void UnloadResources()
        {
            // Values yields one item per key, so a shared container is unloaded once for every
            // material that maps to it. For example, the grass walk container is unloaded four
            // times and the glass walk container twice.
            foreach (AudioClipContainer audioClipContainer in _walkAudio.Values)
            {
                audioClipContainer.Unload();
            }

            // Dig containers need their own loop because the walk and dig dictionaries hold
            // different instances, even where both use the same path, as they do for water.
            foreach (AudioClipContainer audioClipContainer in _digAudio.Values)
            {
                audioClipContainer.Unload();
            }
            
            // The per-action container fields are listed here by hand, and nothing enumerates them
            // automatically. Any new container field must get its own Unload line here.
            _pain.Unload();
            _enemyDying.Unload();
            _bowShot.Unload();
            _suffocate.Unload();
            _pullingBow.Unload();
            _suffocate.Unload();
            _gurgle.Unload();
            _doorClose.Unload();
            _doorOpen.Unload();
            _pickupBlockDrop.Unload();
            _slash.Unload();
            _throw.Unload();
            _tntExplosion.Unload();
            _jumpBegin.Unload();
            _jumpEnd.Unload();
            // The put and remove containers for blocks, water and lava are released here,
            // alongside the general lava and water containers.
            _putBlock.Unload();
            _removeBlock.Unload();
            _lava.Unload();
            _water.Unload();
            _putWater.Unload();
            _removeWater.Unload();
            _putLava.Unload();
            _removeLava.Unload();
            _breakItem.Unload();
        }
    }
}
