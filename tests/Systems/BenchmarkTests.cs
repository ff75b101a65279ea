using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using Planet.Controller.Network;
using Planet.Model.Network.Protobuf.Action;
using Planet.Service.Benchmark;
using Planet.Service.Network;
using Planet.Tools.Map;
using ProtoBuf;
using protocol;
using Xunit;
using Zenject;

namespace Planet.Tests.Systems
{
	/// <summary>
	/// The benchmark as a benchmark build joins it: BenchmarkInstaller binds nothing, so the test's
	/// context binds IBenchmark (the record or the replay), the benchmark reader and writer and the
	/// benchmark ping controller, whose other needs come from the game's installers. Server events
	/// arrive framed by WrldSerializer on a pipe, as the connection's stream gives them.
	/// </summary>
	public class BenchmarkTests
	{
		[Fact]
		public void RecordedSessionIsReplayedWithoutTheServer()
		{
			var container = Start<BenchmarkRecord, BenchmarkNetworkReaderRecord>(out var reader, out var writer, out var server, out var sent);
			var record = container.Resolve<IBenchmark>();
			writer.Send(new LoginAction(pCredentialsType.GUEST, 1, "key", "device"));
			Send(server, new pMessage { type = pMessage.Type.PING_EVENT, ping_event = new pPingEvent() });
			Send(server, RoomData());
			Send(server, Chunk(1, 2));
			Send(server, Chunk(5, 5));
			Thread.Sleep(500);
			Send(server, new pMessage { type = pMessage.Type.LOGOUT_SUCCEEDED_EVENT });
			Assert.True(GameHarness.RunUntil(() => record.IsFinish, 10));
			Stop(reader, writer, server);
			Assert.True(sent.Length > 0);

			container = Start<BenchmarkReplay, BenchmarkNetworkReaderReplay>(out reader, out writer, out server, out sent);
			var replay = container.Resolve<IBenchmark>();
			container.Bind<IPingController>().To<BenchmarkPingController>().AsSingle().When(_ => true);
			var connectionLost = false;
			container.Resolve<IPingController>().ConnectionLost += () => connectionLost = true;
			var replayed = new List<pMessage>();
			reader.EventReceived += e => { lock (replayed) replayed.Add(e.Message); };
			writer.Send(new LoginAction(pCredentialsType.GUEST, 1, "key", "device"));
			writer.Send(new SubscribeChunksAction(new List<Vector2i> { new Vector2i(1, 2) }));
			var clock = Stopwatch.StartNew();
			Assert.True(GameHarness.RunUntil(() => replay.IsFinish, 10));
			Assert.True(clock.ElapsedMilliseconds >= 500);
			Assert.True(connectionLost);
			Stop(reader, writer, server);

			lock (replayed)
			{
				Assert.Equal(new[] { pMessage.Type.ROOM_DATA_EVENT, pMessage.Type.CHUNK_DATA_EVENT, pMessage.Type.LOGOUT_SUCCEEDED_EVENT }.OrderBy(t => t),
					replayed.Select(m => m.type).OrderBy(t => t));
				Assert.Equal(2, replayed.Single(m => m.type == pMessage.Type.CHUNK_DATA_EVENT).chunk_data_event.chunk_position.z);
				Assert.Equal("Steve", replayed.Single(m => m.type == pMessage.Type.ROOM_DATA_EVENT).room_data_event.player.user.nickname);
			}

			Assert.Equal(0, sent.Length);
		}

		/// <summary>
		/// Boots the game, binds the benchmark of the given kind with its reader and the benchmark
		/// writer, and starts both on the streams of a connection: a pipe from the server and a
		/// buffer that takes what is sent to it.
		/// </summary>
		private static DiContainer Start<TBenchmark, TReader>(out INetworkReader reader, out INetworkWriter writer,
			out AnonymousPipeServerStream server, out MemoryStream sent)
			where TBenchmark : IBenchmark where TReader : INetworkReader
		{
			var container = GameHarness.Boot();
			container.Bind<IBenchmark>().To<TBenchmark>().AsSingle();
			container.Bind<INetworkReader>().To<TReader>().AsSingle().When(_ => true);
			container.Bind<INetworkWriter>().To<BenchmarkNetworkWriter>().AsSingle().When(_ => true);
			reader = container.Resolve<INetworkReader>();
			writer = container.Resolve<INetworkWriter>();

			server = new AnonymousPipeServerStream(PipeDirection.Out);
			sent = new MemoryStream();
			reader.SetStream(new AnonymousPipeClientStream(PipeDirection.In, server.ClientSafePipeHandle));
			reader.Start();
			writer.SetStream(sent);
			writer.Start();
			return container;
		}

		private static void Stop(INetworkReader reader, INetworkWriter writer, Stream server)
		{
			reader.Release();
			writer.Release();
			server.Dispose();
		}

		private static void Send(Stream server, pMessage message)
		{
			new WrldSerializer().SerializeWithLengthPrefix(server, message, typeof(pMessage), PrefixStyle.Fixed32BigEndian, 0);
			server.Flush();
			GameHarness.RunFrames(5);
		}

		private static pMessage RoomData()
		{
			return new pMessage
			{
				type = pMessage.Type.ROOM_DATA_EVENT,
				room_data_event = new pRoomDataEvent
				{
					room = new pRoom { id = 3, name = "Creative", game_mode = pGameMode.CREATIVE, chunk_height = 128 },
					player = new pPlayer { user = new pUser { id = 1, nickname = "Steve" } }
				}
			};
		}

		private static pMessage Chunk(int x, int z)
		{
			return new pMessage
			{
				type = pMessage.Type.CHUNK_DATA_EVENT,
				chunk_data_event = new pChunkDataEvent { chunk_position = new pChunkPosition { x = x, z = z }, packed_tdls = new byte[] { 1, 0, 0, 0 } }
			};
		}
	}
}
