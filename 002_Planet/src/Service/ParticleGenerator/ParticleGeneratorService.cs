/*
 * Spawns, tracks and recycles particle effects around the player and on request. While active, a
 * time-controller tick handler samples random blocks near the player every fifth tick and asks the
 * factory for the effect that matches each block's particle property. Explicit calls create
 * explosion, fertilizer, splash and cauldron-explosion effects. Every tracked effect is keyed by
 * its world position in one dictionary, which caps the count and keeps two effects off the same
 * spot. Each effect is scheduled on the delayed launcher for return to the factory cache, guarded
 * by a per-particle generation number.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Particles;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Particle;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Random = System.Random;

namespace Planet.Service.ParticleGenerator
{
	public class ParticleGeneratorService : TestableComponent, IParticleGeneratorService
	{
		/// <summary>
		/// Number of random block samples tried in one generation pass.
		/// </summary>
		private const int CountBlocksForCheckParticleGenerate = 50;
		/// <summary>
		/// Each axis offset is drawn from -8 to 8 inclusive, so samples fall in a 17x17x17 cube
		/// centred on the player.
		/// </summary>
		private const int DistanceFromPlayerForCheckGenerateParticle = 8;
		/// <summary>
		/// The tick pass stops once 20 effects are tracked, while CreateParticle and
		/// CreateSplashParticle refuse only when more than 20 are tracked.
		/// </summary>
		private const int MaxParticlesGenerate = 20;
		private readonly IAudioController _audioController;
		private readonly IDelayedStartLauncher _delayedStartLauncher;
		private readonly IMap _map;
		private readonly IParticleFactory _particleFactory;
		private readonly IPlayerController _playerController;
		private readonly IToolsService _toolsService;

		private bool _active;

		/// <summary>
		/// Keys are each particle's Position after it is set; block effects use the block position
		/// plus HalfOne, and RemoveParticle applies the same offset to find them.
		/// </summary>
		private readonly Dictionary<Vector3, IParticle> _activeParticlePositions = new Dictionary<Vector3, IParticle>();

		private static readonly Vector3 HalfOne = new Vector3(0.5f, 0.5f, 0.5f);

		private readonly Random _rnd = new Random();

		public ParticleGeneratorService([Specify(Path = "Scripts")] TestableGameObject obj,
			IToolsService toolsService,
			IMap map,
			IPlayerController playerController,
			IParticleFactory particleFactory,
			IDelayedStartLauncher delayedStartLauncher,
			IAudioController audioController) : base(obj)
		{
			_toolsService = toolsService;
			_map = map;
			_playerController = playerController;
			_particleFactory = particleFactory;
			_delayedStartLauncher = delayedStartLauncher;
			_audioController = audioController;
		}

		public void Activate()
		{
			// The guard stops a second subscription, which would run the handler twice per tick.
			if (_active)
			{
				return;
			}

			_toolsService.TimeController.Tick += TimeControllerOnTick;
			_active = true;
		}

		public void CreateExplosionCauldronParticle(Vector3 worldPosition)
		{
			// Unlike the other create methods, this one ignores _active and the cap; the offset
			// lifts the effect 0.75 above the given corner and centres it horizontally.
			var particle = (IExplosionCauldronParticle)_particleFactory.CreateExplosionCauldronParticle(
				worldPosition + new Vector3(0.5f, 0.75f, 0.5f));

			_audioController.PlaySplashPotion(worldPosition);

			if (particle != null && !particle.IsDestroyed)
			{
				particle.ParticleSystems[0].Play();
				ScheduleDestroy(particle);
				// An effect already at this position is recycled before the new one is keyed.
				IParticle existing;
				// An effect already at this position is recycled before the new one is keyed.
				if (_activeParticlePositions.TryGetValue(particle.Position, out existing) && existing != particle)
				{
					DestroyParticle(existing);
				}
				_activeParticlePositions.Add(particle.Position, particle);
			}
		}

		public void CreateParticle(ParticleType particleType, Vector3 worldPosition, int yaw)
		{
			// Nothing is created before Activate, above the cap, or where an effect is already
			// tracked.
			if (!_active || _activeParticlePositions.Count > MaxParticlesGenerate ||
				_activeParticlePositions.ContainsKey(worldPosition))
			{
				return;
			}

			IParticle particle;
			if (particleType == ParticleType.Explosion)
			{
				_audioController.PlayTNTExplosion(worldPosition);
				particle = _particleFactory.CreateExplosionParticle();
			}
			else if (particleType == ParticleType.Fertilizer)
			{
				particle = _particleFactory.CreateFertilizerParticle();
			}
			else
			{
				SLogger.LogError(SLogger.LogComponents.Errors,
					"Trying to create particle that is not expected here: " + particleType);
				return;
			}

			// When the factory returns an already destroyed particle, nothing is played or
			// tracked.
			if (particle.IsDestroyed)
			{
				return;
			}

			particle.Position = worldPosition;
			particle.Rotation = yaw;

			particle.ParticleSystems[0].Play();
			ScheduleDestroy(particle);
			// Here the key is the raw worldPosition, with no HalfOne offset.
			_activeParticlePositions.Add(particle.Position, particle);
		}

		public void CreateSplashParticle(Vector3 worldPosition, int metadata)
		{
			if (!_active || _activeParticlePositions.Count > MaxParticlesGenerate ||
				_activeParticlePositions.ContainsKey(worldPosition))
			{
				return;
			}

			var splash = (ISplashParticle)_particleFactory.CreateSplashParticle(worldPosition, 0);
			_audioController.PlaySplashPotion(worldPosition);
			if (splash != null && !splash.IsDestroyed)
			{
				splash.Position = worldPosition;
				splash.Rotation = 0;
				// The metadata value is handed to the splash to pick its colour.
				splash.SetColor(metadata);

				splash.ParticleSystems[0].Play();
				ScheduleDestroy(splash);
				_activeParticlePositions.Add(splash.Position, splash);
			}
		}

		public void Deactivate()
		{
			_active = false;
			_toolsService.TimeController.Tick -= TimeControllerOnTick;
		}

		public void Dispose()
		{
			// Deactivating first means no tick handler adds entries while the dictionary is walked
			// and cleared.
			Deactivate();
			_delayedStartLauncher.StopAll();

			// Entries are cached directly instead of through DestroyParticle, which would remove
			// from the dictionary during enumeration.
			foreach (var particle in _activeParticlePositions)
			{
				if (!particle.Value.IsDestroyed)
				{
					_particleFactory.PutToCache(particle.Value);
				}
			}

			_activeParticlePositions.Clear();
		}

		public void EnableRenderers(bool value)
		{
			// Only currently tracked effects are toggled; effects created later keep their own
			// default.
			foreach (var particle in _activeParticlePositions.Values)
			{
				particle.Enabled = value;
			}
		}

		public void RemoveParticle(Vector3i position)
		{
			// A missing block yields null, so there is nothing to remove.
			var particleProperty = _map.GetBlock(position)?.GetParticleProperty(position);

			if (particleProperty != null)
			{
				var particlePos = particleProperty.Position + HalfOne;
				if (_activeParticlePositions.ContainsKey(particlePos))
				{
					var particle = _activeParticlePositions[particlePos];
					if (particle != null)
					{
						DestroyParticle(particle);
					}
				}
			}
		}

		public IList<IReleasable> Release()
		{
			Obj.UnregisterComponent(this);
			return null;
		}

		private void TimeControllerOnTick()
		{
			// For example, the pass runs at tick 10 and skips ticks 11 to 14.
			if (_toolsService.TimeController.Ticks % 5 != 0)
			{
				return;
			}

			for (var i = 0; i < CountBlocksForCheckParticleGenerate; i++)
			{
				var x = _playerController.Position3I.X + _rnd.Next(-DistanceFromPlayerForCheckGenerateParticle,
					DistanceFromPlayerForCheckGenerateParticle + 1);
				var y = _playerController.Position3I.Y + _rnd.Next(-DistanceFromPlayerForCheckGenerateParticle,
					DistanceFromPlayerForCheckGenerateParticle + 1);
				var z = _playerController.Position3I.Z + _rnd.Next(-DistanceFromPlayerForCheckGenerateParticle,
					DistanceFromPlayerForCheckGenerateParticle + 1);
				var position = new Vector3i(x, y, z);

				var chunk = _map.GetChunk(Chunk.ToChunkPosition(position));
				// A stub chunk ends the whole pass, not just this sample.
				if (chunk.IsStub)
				{
					return;
				}

				var blockData = chunk.GetBlockData(Chunk.ToLocalPosition(position));
				var block = _map.GetBlock(blockData.Id);
				if (block == null)
				{
					continue;
				}

				var particleProperty = block.GetParticleProperty(position);
				if (particleProperty == null)
				{
					continue;
				}

				var ppPos = particleProperty.Position + HalfOne;

				// Reaching the cap or hitting an occupied position also ends the whole pass rather
				// than skipping this sample.
				if (_activeParticlePositions.Count >= MaxParticlesGenerate ||
					_activeParticlePositions.ContainsKey(ppPos))
				{
					return;
				}

				IParticle particle;

				switch (particleProperty.Type)
				{
					case ParticleType.Torch:
						particle = _particleFactory.CreateTorchParticle();
						break;
					case ParticleType.Furnace:
						particle = _particleFactory.CreateFurnaceParticle();
						break;
					case ParticleType.Lava:
						particle = _particleFactory.CreateLavaParticle();
						break;
					case ParticleType.BrewingStand:
						particle = _particleFactory.CreateBrewingStandParticle();
						break;
					case ParticleType.PrivateChest:
						particle = _particleFactory.CreateEnderChestParticle();
						break;
					case ParticleType.FireBlock:
						particle = _particleFactory.CreateFireBlockParticle();
						break;
					case ParticleType.Cauldron:
						particle = _particleFactory.CreateCauldronParticle();
						var cauldronParticle = particle as ICauldronParticle;
						// The centred position is turned back into map coordinates to find the
						// cauldron's stored metadata in its chunklet.
						var p = Vector3i.Unity2MapPosition(ppPos);
						var chunklet = _map.GetChunkletData(Chunklet.ToChunkletPosition(p));
						if (chunklet.CauldronsInfos.ContainsKey(Chunklet.ToLocalPosition(p)))
						{
							cauldronParticle?.SetColor(chunklet.CauldronsInfos[Chunklet.ToLocalPosition(p)].Metadata);
						}
						else
						{
							SLogger.LogError("Not available information about cauldron block at: " + p);
							// Without stored metadata the particle is handed back through
							// DestroyParticle.
							DestroyParticle(particle);
						}

						break;
					case ParticleType.RedstoneWire:
						particle = _particleFactory.CreateRedstoneWireParticle();
						// The main module is a struct, but in Unity it forwards writes to its
						// particle system, so setting startColor on the local copy takes effect.
						var ps = particle.ParticleSystems[0].main;
						ps.startColor = particleProperty.Color;
						break;
					case ParticleType.LitRedstoneOre:
						particle = _particleFactory.CreateLitRedstoneOreParticle();
						break;
					case ParticleType.RedstoneTorch:
						particle = _particleFactory.CreateRedstoneTorchParticle();
						break;
					default:
						// A particle type not listed here throws out of the tick handler.
						throw new ArgumentOutOfRangeException();
				}

				if (particle.IsDestroyed)
				{
					continue;
				}

				particle.Position = ppPos;
				particle.Rotation = particleProperty.Rotation;
				particle.ParticleSystems[0].Play();
				ScheduleDestroy(particle);
				_activeParticlePositions.Add(particle.Position, particle);
			}
		}

		/// <summary>
		/// Each scheduling overwrites the particle's entry with a fresh number, so only the latest
		/// scheduled callback for a particle can match.
		/// </summary>
		private readonly Dictionary<IParticle, int> _destroyGenerations = new Dictionary<IParticle, int>();
		private int _destroyGeneration;

		private void ScheduleDestroy(IParticle particle)
		{
			// Example: a particle scheduled as generation 3 and later rescheduled as 7 keeps the
			// newer entry; the generation-3 callback sees 7 and does nothing.
			var generation = ++_destroyGeneration;
			_destroyGenerations[particle] = generation;
			// The delay is the main system's duration plus one second, in milliseconds; a duration
			// of 2.5 gives 3500.
			_delayedStartLauncher.PerformAction(() =>
				{
					int current;
					if (_destroyGenerations.TryGetValue(particle, out current) && current == generation)
					{
						DestroyParticle(particle);
					}
				},
				(int)((particle.ParticleSystems[0].main.duration + 1) * 1000));
		}

		private void DestroyParticle(IParticle particle)
		{
			// Returning early keeps an already destroyed particle from being cached twice.
			if (particle.IsDestroyed)
			{
				return;
			}

			// Removal uses the particle's current Position, so it must still match the key it was
			// added under.
			_activeParticlePositions.Remove(particle.Position);
			_particleFactory.PutToCache(particle);
		}
	}
}
