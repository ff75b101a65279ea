/*
 * Produces the sound and particle feedback for digging, breaking and using items on blocks.
 * DigStart stores the player's ray. While it is set, each ItemOnHitTargetBlock call raycasts it to
 * find the hit block, plays its hit sound and emits hit particles tinted by block color and local
 * light. DigStop clears the ray and stops the hit view, and ShowCrashParticles emits break
 * particles. Both particle paths first set the shared _currentMaterial from the chunk containing
 * the position (grayscale or normal atlas material), then hand it to the view before it draws.
 */
using System.Collections.Generic;
using Planet.Controller.Audio;
using Planet.Controller.Environment;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Service.Map;
using Planet.Service.ParticleGenerator;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.SFX;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.SFX
{
	public class BlockSfxController : IBlockSfxController
	{
		private readonly IAudioController _audioController;
		private readonly IAtlas _blockParticlesAtlas;
		private readonly IBlockSet _blockSet;
		private readonly IBlockCrashSfxView _crashSfxView;
		private readonly IEnvironmentController _environmentController;
		private readonly IBlockHitSfxView _hitSfxView;
		/// <summary>
		/// Shifts a position by half a block in x and z; added to the item-usage position before
		/// the particle is created.
		/// </summary>
		private readonly Vector3 _blockCenter = new Vector3(0.5f, 0, 0.5f);
		private readonly IMap _map;
		private readonly IParticleGeneratorService _particleGeneratorService;
		private readonly IRayBoxCollisionService _rayBoxCollisionService;
		private Material _currentMaterial;
		/// <summary>
		/// Null means no dig is in progress, and ItemOnHitTargetBlock then returns without sound or
		/// particles.
		/// </summary>
		private Ray? _lastHitRay;

		public BlockSfxController(IBlockCrashSfxView crashSfxView, IBlockHitSfxView hitSfxView,
			IParticleGeneratorService particleGeneratorService, IMap map, IAtlasResources atlasResources,
			IEnvironmentController environmentController, IBlockSet blockSet, IRayBoxCollisionService rayBoxCollisionService,
			IAudioController audioController)
		{
			_crashSfxView = crashSfxView;
			_hitSfxView = hitSfxView;
			_particleGeneratorService = particleGeneratorService;
			_map = map;
			_blockParticlesAtlas = atlasResources.BlockParticlesAtlas;
			_environmentController = environmentController;
			_blockSet = blockSet;
			_rayBoxCollisionService = rayBoxCollisionService;
			_audioController = audioController;
			// Starting value only; every particle call replaces it through SetCurrentMaterial.
			_currentMaterial = _blockParticlesAtlas.Material;
		}

		public void DigStart(Ray worldRay)
		{
			_lastHitRay = worldRay;
		}

		public void DigStop()
		{
			_lastHitRay = null;
			_hitSfxView.DigStop();
		}

		public void DisplayItemUsageEffect(ItemStack currentItem, Vector3 position)
		{
			// Only one item id with one damage value creates a particle; every other item stack
			// returns without effect.
			if (currentItem.Item.Id == 351)
			{
				if (currentItem.ItemDamage == 15)
				{
					_particleGeneratorService.CreateParticle(ParticleType.Fertilizer, position + _blockCenter);
				}
			}
		}

		public void ItemOnHitTargetBlock(Vector3 eyePosition, float interactionDistance)
		{
			if (_lastHitRay == null)
			{
				return;
			}

			// The raycast with true gives the target block; null means nothing was hit within
			// interactionDistance, so nothing plays.
			var highlightPosition = _rayBoxCollisionService.Raycast(true, _lastHitRay.Value, interactionDistance);
			if (highlightPosition == null)
			{
				return;
			}

			var blockData = _map.GetBlockData(highlightPosition.Value);
			var block = _blockSet[blockData.Id];
			// Empty, stub and unbreakable blocks give no sound or particles.
			if (blockData.IsEmpty || blockData.IsStub || !block.IsBlockBreakable)
			{
				return;
			}

			_audioController.PlayHit(block.Material);

			// The second raycast (false) is used only to sample light; if it hits nothing the
			// particles keep full white light.
			var alphaBlockCoord = _rayBoxCollisionService.Raycast(false, _lastHitRay.Value, interactionDistance);
			var particlesLight = (Color32) Color.white;
			if (alphaBlockCoord != null)
			{
				// A transparent block is lit from its own position; otherwise light is read at the
				// block found by the second raycast.
				particlesLight = _environmentController.GetBlockLight(block.IsTransparent ? highlightPosition.Value : alphaBlockCoord.Value);
			}

			SLogger.Log(SLogger.LogComponents.Blocks, () => $"DigDirection: {_lastHitRay.Value}; alphaBlockCoord: {alphaBlockCoord}; particlesLight: {particlesLight}");

			var textureOffset = block.GetCrashParticleFace(blockData.Metadata);
			// The block's selection box for its metadata is built at the origin, and its centre is
			// added to the block's world position, so particles start at the middle of the block's
			// actual shape.
			var positionInsideObstacle = Vector3i.Map2UnityPosition(highlightPosition.Value) + block.GetSelectedBoundingBox(Vector3i.Zero, blockData.Metadata).center;
			// Light multiplies the block color channel by channel; white light leaves the block
			// color unchanged.
			var color = block.GetColor(blockData.Metadata) * particlesLight;
			ShowHitParticles(positionInsideObstacle, eyePosition, textureOffset, color);
		}

		public void ShowCrashParticles(Vector3 position, Block targetBlock, byte metaData, Color particlesLight)
		{
			SetCurrentMaterial(position);
			_crashSfxView.UpdateMaterial(_currentMaterial);
			_crashSfxView.ShowCrashParticles(position, targetBlock, metaData, particlesLight);
		}

		public IList<IReleasable> Release()
		{
			// Returns both views so the caller can release them.
			return new List<IReleasable>()
			{
				_hitSfxView,
				_crashSfxView
			};
		}

		private void SetCurrentMaterial(Vector3 position)
		{
			// The position is cast to block coordinates and converted to a chunk position; that
			// chunk's IsGrayscale flag picks the material.
			var blockPosition = (Vector3i) position;
			var chunk = _map.GetChunk(Chunk.ToChunkPosition(blockPosition));
			_currentMaterial = chunk.IsGrayscale ? _blockParticlesAtlas.GrayscaleMaterial : _blockParticlesAtlas.Material;
		}

		private void ShowHitParticles(Vector3 position, Vector3 lookAt, Vector2 textureOffset, Color color)
		{
			SetCurrentMaterial(position);
			_hitSfxView.UpdateMaterial(_currentMaterial);
			_hitSfxView.ItemOnHitTargetBlock(position, lookAt, textureOffset, color);
		}
	}
}
