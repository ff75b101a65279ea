using GameServer;
using Planet.Controller.Entity;
using Planet.Controller.Game;
using Planet.Service.UserInput;
using UnityEngine;
using Zenject;
using static Planet.Tests.GameHarness;

namespace Planet.Tests.Rooms
{
	/// <summary>The player on a map digs the block under its feet, as a long touch in the middle of the screen does.</summary>
	internal static class Digging
	{
		/// <summary>The block under a player standing at the spawn of chunk 0,0 (x 8, ground top, z 8).</summary>
		public static readonly int SpawnGroundIndex = Column.Index(8, Room.GroundHeight - 1, 8);

		/// <summary>
		/// Looks down and starts digging: the answer of the dig start (whether the player may change
		/// the block); when it may, digs on until the block is broken.
		/// </summary>
		public static ProcessBlockResult DigBelow(DiContainer container)
		{
			return Dig(container, new Vector3(90, 0, 0));
		}

		/// <summary>As DigBelow, at the block the player sees looking that way.</summary>
		public static ProcessBlockResult Dig(DiContainer container, Vector3 look)
		{
			var player = container.Resolve<IPlayerController>();
			var blocks = container.Resolve<IBlockInteractionController>();
			player.Look(look);
			RunFrames(5);
			var finger = new Vector2(Screen.width / 2f, Screen.height / 2f);
			long? renterId;
			var result = blocks.GetChunkRentStatus(finger, out renterId);
			if (result == ProcessBlockResult.Success || result == ProcessBlockResult.SuccessInMyChunk)
			{
				blocks.DigStart(finger);
				var dig = new DigEventArgs(Time.time, 0);
				RunUntil(() => blocks.TryRemoveBlock(finger, dig) != ProcessBlockResult.Failed, 10);
			}
			return result;
		}

		/// <summary>The block type at the index of the room's chunk as the server keeps it.</summary>
		public static byte ServerBlock(long roomId, int x, int z, int index)
		{
			lock (Server.World.Sync)
			{
				return Server.World.Rooms[roomId].GetChunk(new ChunkKey(x, z)).TypeAt(index);
			}
		}
	}
}
