using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Environment;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using System.Reflection;
using Planet.Controller.Game;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Service.Network;
using Planet.Service.Map;
using Planet.Tools.Map;
using protocol;
using Planet.Model.Singleplayer.Entity.Player;
using UnityEngine;
using Xunit;
using Zenject;

namespace Planet.Tests.World
{
	/// <summary>
	/// A new single-player survival world entered as a player does (main menu, the survival mode,
	/// Create, a name, Create), kept for the tests of one class; they run one after another.
	/// </summary>
	public sealed class SurvivalWorld : IDisposable
	{
		public readonly DiContainer Container;
		public readonly ISurvivalSingleplayerPlayer Player;

		public SurvivalWorld()
		{
			Container = GameHarness.EnterSurvivalWorld();
			Player = (ISurvivalSingleplayerPlayer) Container.Resolve<ISingleplayerPlayerHolder>().Player;
		}

		public T Resolve<T>()
		{
			return Container.Resolve<T>();
		}

		/// <summary>
		/// The action service the game's process controller sends the player's actions with (the
		/// single-player server's local one).
		/// </summary>
		public IProcessActionService Actions
		{
			get
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				var controller = typeof(ApplicationManager).GetField("_gameProcessController", flags).GetValue(Resolve<IApplicationManager>());
				return (IProcessActionService) typeof(GameProcessController).GetField("ProcessActionService", flags).GetValue(controller);
			}
		}

		/// <summary>
		/// Puts a block (0 takes it away) at a world position through the game's block service, as
		/// the player's taps do: the map changes here and the server hears of it by the put-block action.
		/// </summary>
		public void Put(Vector3i position, byte block, byte metadata = 0)
		{
			var blocks = Resolve<IBlocksProcessService>();
			if (block == 0)
				blocks.RemoveBlockData(position);
			else
				blocks.PutBlockData(block, metadata, position);
			GameHarness.RunFrames(2);
		}

		/// <summary>
		/// Taps a block as the player's tap on an interactive block does: the block acts, and what it
		/// changed is sent as a use-block action.
		/// </summary>
		public void Tap(Vector3i position)
		{
			var data = Resolve<IMap>().GetBlockData(position);
			var affected = Resolve<IBlockSet>()[data.Id].OnBlockActivated(Resolve<IBlocksProcessService>(), position, data, CardinalDirections.North, string.Empty);
			if (affected != null)
				Actions.UseBlockAction(Chunk.ToLocalPosition(affected.Value), Chunk.ToChunkPosition(affected.Value));
			GameHarness.RunFrames(2);
		}

		/// <summary>
		/// Brings a mob of the type into the world at the position through the game's own spawner
		/// for that type, as the mob spawning does once it has found a place.
		/// </summary>
		public IMob Spawn(EntityType type, Vector3 position)
		{
			var generator = Container.ResolveId<IMobGenerator>(type.ToString());
			generator.SetEnvironmentController(Resolve<IEnvironmentController>());
			generator.CreateMobPack(1);
			var mob = generator.GetMob();
			mob.SetPositionAndBounds(position);
			generator.InitMob(true);
			return mob;
		}

		/// <summary>The mobs in the world now.</summary>
		public List<IMob> Mobs()
		{
			return Resolve<IEntityPhysicsService>().EntityChunkList.Values.SelectMany(l => l.ToArray()).OfType<IMob>().ToList();
		}

		/// <summary>The dropped items lying in the world now.</summary>
		public List<ISingleplayerDroppableItem> Items()
		{
			return Resolve<IEntityPhysicsService>().EntityChunkList.Values.SelectMany(l => l.ToArray()).OfType<ISingleplayerDroppableItem>().ToList();
		}

		/// <summary>
		/// Uses an item held in the hand on a block, as the player's tap with it does (a bucket, flint
		/// and steel): the server applies it.
		/// </summary>
		public void Use(int item, Vector3i position)
		{
			Hold(item);
			Resolve<IBlocksProcessService>().ApplyItemToBlock(position, new pItem {type = item}, Resolve<IMap>().GetBlockData(position).Id);
			GameHarness.RunFrames(2);
		}

		/// <summary>Puts a stack in the player's hand slot.</summary>
		public void Hold(int item, byte count = 1, int metadata = 0)
		{
			var inventory = Player.SingleplayerInventory;
			inventory[inventory.CurrentInventorySlot] = Resolve<IItemStackFactory>().CreateItemStack(item, count, metadata);
		}

		public void Dispose()
		{
			EngineLoop.FixedStep = 0f;
		}
	}
}
