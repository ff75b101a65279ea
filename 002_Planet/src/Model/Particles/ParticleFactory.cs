/*
 * Hands out particle view objects from one GameObjectPool per particle kind and takes them back
 * for reuse. Each Create method takes an instance from its kind's pool, and two overloads also
 * place the splash and cauldron-explosion particles. PutToCache is the return path: it reads the
 * particle's ParticleType to pick the pool, so a particle must go back through here and its type
 * must match the concrete class its pool holds. All pools are built up front in the constructor
 * from the same Zenject container.
 */
using System;
using Planet.Enums;
using Planet.Tools.Pool;
using Planet.View.Particle;
using UnityEngine;
using Zenject;

namespace Planet.Model.Particles
{
	public class ParticleFactory : IParticleFactory
	{
		private readonly GameObjectPool<IBrewingStandParticle> _brewingStandParticlePool;
		private readonly GameObjectPool<IPrivateChestParticle> _enderChestParticlePool;
		private readonly GameObjectPool<IExplosionParticle> _explosionParticlePool;
		private readonly GameObjectPool<IFertilizerParticle> _fertilizerParticlePool;
		private readonly GameObjectPool<IFireBlockParticle> _fireBlockParticlePool;
		private readonly GameObjectPool<IFurnaceParticle> _furnaceParticlePool;
		private readonly GameObjectPool<ILavaParticle> _lavaParticlePool;
		private readonly GameObjectPool<ILitRedstoneOreParticle> _litRedstoneOreParticlesPool;
		private readonly GameObjectPool<IRedstoneWireParticle> _redstoneWireParticlePool;
		private readonly GameObjectPool<ISplashParticle> _splashParticlePool;
		private readonly GameObjectPool<ITorchParticle> _torchParticlePool;
		private readonly GameObjectPool<ICauldronParticle> _cauldronParticlePool;
		private readonly GameObjectPool<IExplosionCauldronParticle> _explosionCauldronParticlePool;
		private readonly GameObjectPool<IRedstoneTorchParticle> _redstoneTorchParticlePool;

		/// <summary>
		/// All fourteen pools get the same container and the arguments 0 and 20, except the
		/// redstone wire pool, which gets 50 in place of 20.
		/// </summary>
		public ParticleFactory( DiContainer kernel )
		{
			_torchParticlePool = new GameObjectPool <ITorchParticle>( kernel, 0, 20 );
			_furnaceParticlePool = new GameObjectPool <IFurnaceParticle>( kernel, 0, 20 );
			_lavaParticlePool = new GameObjectPool <ILavaParticle>( kernel, 0, 20 );
			_brewingStandParticlePool = new GameObjectPool <IBrewingStandParticle>( kernel, 0, 20 );
			_explosionParticlePool = new GameObjectPool <IExplosionParticle>( kernel, 0, 20 );
			_splashParticlePool = new GameObjectPool <ISplashParticle>( kernel, 0, 20 );
			_enderChestParticlePool = new GameObjectPool <IPrivateChestParticle>( kernel, 0, 20 );
			_fertilizerParticlePool = new GameObjectPool <IFertilizerParticle>( kernel, 0, 20 );
			_fireBlockParticlePool = new GameObjectPool <IFireBlockParticle>( kernel, 0, 20 );
			_cauldronParticlePool = new GameObjectPool <ICauldronParticle>( kernel, 0, 20 );
			_explosionCauldronParticlePool = new GameObjectPool <IExplosionCauldronParticle>( kernel, 0, 20 );
			_redstoneWireParticlePool = new GameObjectPool <IRedstoneWireParticle>( kernel, 0, 50 );
			_litRedstoneOreParticlesPool = new GameObjectPool <ILitRedstoneOreParticle>( kernel, 0, 20 );
			_redstoneTorchParticlePool = new GameObjectPool <IRedstoneTorchParticle>( kernel, 0, 20 );
		}

		/// <summary>
		/// Each Create method is a plain Get on its pool, and the caller holds the result until it
		/// goes back through PutToCache.
		/// </summary>
		public IParticle CreateBrewingStandParticle()
		{
			return _brewingStandParticlePool.Get();
		}

		/// <summary>
		/// Reads the pool that PutToCache fills for ParticleType.PrivateChest.
		/// </summary>
		public IParticle CreateEnderChestParticle()
		{
			return _enderChestParticlePool.Get();
		}

		public IParticle CreateExplosionParticle()
		{
			return _explosionParticlePool.Get();
		}

		public IParticle CreateFertilizerParticle()
		{
			return _fertilizerParticlePool.Get();
		}

		public IParticle CreateFireBlockParticle()
		{
			return _fireBlockParticlePool.Get();
		}

		public IParticle CreateFurnaceParticle()
		{
			return _furnaceParticlePool.Get();
		}

		public IParticle CreateLavaParticle()
		{
			return _lavaParticlePool.Get();
		}

		public IParticle CreateLitRedstoneOreParticle()
		{
			return _litRedstoneOreParticlesPool.Get();
		}

		public IParticle CreateRedstoneWireParticle()
		{
			return _redstoneWireParticlePool.Get();
		}

		public IParticle CreateSplashParticle()
		{
			return _splashParticlePool.Get();
		}

		/// <summary>
		/// Sets position and rotation after Get, so the returned particle always carries the given
		/// values; yaw defaults to 0.
		/// </summary>
		public IParticle CreateSplashParticle( Vector3 position, int yaw = 0 )
		{
			var particle = CreateSplashParticle();
			particle.Position = position;
			particle.Rotation = yaw;
			return particle;
		}

		public IParticle CreateTorchParticle()
		{
			return _torchParticlePool.Get();
		}

		public IParticle CreateCauldronParticle()
		{
			return _cauldronParticlePool.Get();
		}

		public IParticle CreateExplosionCauldronParticle()
		{
			return _explosionCauldronParticlePool.Get();
		}

		/// <summary>
		/// Same steps as the splash overload: take from the pool, then apply position and yaw.
		/// </summary>
		public IParticle CreateExplosionCauldronParticle(Vector3 position, int yaw = 0)
		{
			var particle = CreateExplosionCauldronParticle();
			particle.Position = position;
			particle.Rotation = yaw;
			return particle;
		}

		public IParticle CreateRedstoneTorchParticle()
		{
			return _redstoneTorchParticlePool.Get();
		}

		/// <summary>
		/// Casts to the concrete particle class for its type before putting it back, so a particle
		/// whose ParticleType does not match its class throws InvalidCastException.
		/// </summary>
		public void PutToCache( IParticle particle )
		{
			// Each case pairs a ParticleType with the pool its Create method reads, so a new
			// particle kind needs a pool field, a constructor line, a Create method and a case
			// here.
			switch ( particle.ParticleType )
			{
				case ParticleType.Torch:
					_torchParticlePool.Put( (TorchParticle)particle );
					break;
				case ParticleType.Furnace:
					_furnaceParticlePool.Put( (FurnaceParticle)particle );
					break;
				case ParticleType.Lava:
					_lavaParticlePool.Put( (LavaParticle)particle );
					break;
				case ParticleType.BrewingStand:
					_brewingStandParticlePool.Put( (BrewingStandParticle)particle );
					break;
				case ParticleType.Explosion:
					_explosionParticlePool.Put( (ExplosionParticle)particle );
					break;
				case ParticleType.Fertilizer:
					_fertilizerParticlePool.Put( (FertilizerParticle)particle );
					break;
				case ParticleType.PrivateChest:
					_enderChestParticlePool.Put( (PrivateChestParticle)particle );
					break;
				case ParticleType.Splash:
					_splashParticlePool.Put( (SplashParticle)particle );
					break;
				case ParticleType.FireBlock:
					_fireBlockParticlePool.Put( (FireBlockParticle)particle );
					break;
				case ParticleType.Cauldron:
					_cauldronParticlePool.Put( (CauldronParticle)particle );
					break;
				case ParticleType.ExplosionCauldron:
					_explosionCauldronParticlePool.Put( (ExplosionCauldronParticle)particle );
					break;
				case ParticleType.RedstoneWire:
					_redstoneWireParticlePool.Put( (RedstoneWireParticle)particle );
					break;
				case ParticleType.LitRedstoneOre:
					_litRedstoneOreParticlesPool.Put( (LitRedstoneOreParticle)particle );
					break;
				case ParticleType.RedstoneTorch:
					_redstoneTorchParticlePool.Put( (RedstoneTorchParticle)particle );
					break;
				default:
					// Reached for any ParticleType value outside the fourteen cases, including any
					// enum member that has no case here.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
