/*
 * Animates fluid and fire block textures and plays flow sounds near the player. The Update hook is
 * attached in the constructor and removed by Release, and it scrolls the water-flow and lava-flow
 * material offsets every frame. Once Enable subscribes to the time controller, a tick may move all
 * five atlases to their next frame, and every tenth tick samples random blocks for sounds.
 * UpdateSkin fills the frame arrays, which start out null, so it must run before the first
 * animated tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Model.Atlas;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Map
{
    public class AnimateTexturesService : IAnimateTexturesService, IReleasable
    {
        /// <summary>
        /// Random positions sampled in each sound pass; each position can play at most one sound.
        /// </summary>
        private const int BlocksCountToCheckGeneratingSound = 200;
        /// <summary>
        /// Offsets run from -16 to 16 inclusive on each axis, which gives a 33-block cube around
        /// the player.
        /// </summary>
        private const int DistanceFromPlayerToCheckGeneratingSound = 16;

        /// <summary>
        /// _currentFrame wraps at this count, so each loaded sequence needs at least 16 textures.
        /// </summary>
        private const int SpriteCount = 16;

        /// <summary>
        /// One frame array for each AnimTextureType, indexed by the enum's integer value.
        /// </summary>
        private readonly Texture2D[][] _animTextures;
        private readonly IAtlasResources _atlasResources;
        private readonly IAudioController _audioController;
        private readonly IMap _map;
        private readonly IPlayerController _playerController;
        private readonly System.Random _rnd = new System.Random();
        private readonly IToolsService _toolsService;
        private readonly IUnityEventService _unityEventService;
        private int _currentFrame;
        private string _loadPath;

        public AnimateTexturesService(IAtlasResources atlasResources, IPlayerController playerController, IMap map, IToolsService toolsService,
            IAudioController audioController, IUnityEventService unityEventService)
        {
            _map = map;
            _toolsService = toolsService;
            _atlasResources = atlasResources;
            _audioController = audioController;
            _playerController = playerController;
            _unityEventService = unityEventService;
            _unityEventService.Update += AnimateOffset;
            Array texEnums = Enum.GetValues(typeof(AnimTextureType));
            _animTextures = new Texture2D[texEnums.Length][];
        }

        public void Disable()
        {
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
        }

        public void Enable()
        {
            _toolsService.TimeController.Tick += TimeControllerOnTick;
        }

        public void UpdateSkin(TexturePack texturePack)
        {
            // Pack folders count from one: a texture pack value of 0 loads from
            // Images/AnimatedBlocks/Pack1/.
            _loadPath = string.Format("Images/AnimatedBlocks/Pack{0}/", (int)texturePack + 1);
            for (int i = 0; i < _animTextures.Length; i++)
            {
                _animTextures[i] = LoadTextures((AnimTextureType) i);
            }
        }

        public IList<IReleasable> Release()
        {
            _unityEventService.Update -= AnimateOffset;
            return null;
        }

        private void AnimateOffset()
        {
            Vector2 offset = Vector2.right * Time.deltaTime;

            _atlasResources.WaterFlowAtlas.Material.mainTextureOffset -= offset;

            // Lava scrolls at a quarter of the water speed: after one second water has moved by 1
            // and lava by 0.25.
            _atlasResources.LavaFlowAtlas.Material.mainTextureOffset -= (offset * 0.25f);
        }

        private void TimeControllerOnTick()
        {
            AnimateTile();
            // Sounds run on ticks divisible by 10, and AnimateTile keeps only even ticks, so tick
            // 20 runs both and tick 21 runs neither.
            if (_toolsService.TimeController.Ticks % 10 != 0)
                return;

            GenerateSounds();
        }

        private void AnimateTile()
        {
            if(_toolsService.TimeController.Ticks % 2 != 0)
                return;

            _currentFrame++;
            // The frame advances once every two ticks and wraps from 15 back to 0, so a full cycle
            // takes 32 ticks.
            _currentFrame %= SpriteCount;
            
            _atlasResources.WaterAtlas.Texture = _animTextures[(int)AnimTextureType.Water][_currentFrame];
            _atlasResources.WaterFlowAtlas.Texture = _animTextures[(int)AnimTextureType.WaterFlow][_currentFrame];
            _atlasResources.LavaAtlas.Texture = _animTextures[(int)AnimTextureType.Lava][_currentFrame];
            _atlasResources.LavaFlowAtlas.Texture = _animTextures[(int)AnimTextureType.LavaFlow][_currentFrame];
            _atlasResources.FireAtlas.Texture = _animTextures[(int)AnimTextureType.Fire][_currentFrame];
        }

        private void GenerateSounds()
        {
            for (int i = 0; i < BlocksCountToCheckGeneratingSound; i++)
            {
                // Next excludes its upper bound, so the +1 is needed to reach an offset of +16.
                int x = _playerController.Position3I.X + _rnd.Next(-DistanceFromPlayerToCheckGeneratingSound, DistanceFromPlayerToCheckGeneratingSound + 1);
                int y = _playerController.Position3I.Y + _rnd.Next(-DistanceFromPlayerToCheckGeneratingSound, DistanceFromPlayerToCheckGeneratingSound + 1);
                int z = _playerController.Position3I.Z + _rnd.Next(-DistanceFromPlayerToCheckGeneratingSound, DistanceFromPlayerToCheckGeneratingSound + 1);
                var blockPos = new Vector3i(x, y, z);

                IChunk chunk = _map.GetChunk(Chunk.ToChunkPosition(blockPos));
                // A stub chunk ends the whole pass for this tick, not just this sample.
                if (chunk.IsStub)
                    return;

                BlockData blockData = chunk.GetBlockData(Chunk.ToLocalPosition(blockPos));

                Block block = _map.GetBlock((int)blockData.Id);

                // Only fluids with metadata 1 through 7 make a sound; unknown ids, non-fluids and
                // metadata 0 or 8 and above are skipped.
                if (block == null || !blockData.IsFluid || blockData.Metadata == 0 || blockData.Metadata >= 8)
                    continue;

                if (block.Material == BlockMaterial.Water)
                {
                    _audioController.PlayWaterFlow((Vector3)blockPos);
                }
                else if (block.Material == BlockMaterial.Lava)
                {
                    _audioController.PlayLavaFlow((Vector3)blockPos);
                }
            }
        }
        
        private Texture2D[] LoadTextures(AnimTextureType type)
        {
            // Frames are sorted by numeric name, so texture 10 follows 9 rather than 1; every name
            // must parse as an integer.
            return (Resources.LoadAll<Texture2D>(string.Format("{0}{1}", _loadPath,type)) ?? new Texture2D[SpriteCount])
                .OrderBy(t => int.Parse(t.name)).ToArray();
        }

        private enum AnimTextureType
        {
            Water,
            WaterFlow,
            Lava,
            LavaFlow,
            Fire
        }
    }
}
