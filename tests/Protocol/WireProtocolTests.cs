using System.IO;
using Planet.Model.Network.Protobuf.Action;
using Planet.Service.Network;
using Planet.View.Entity;
using ProtoBuf;
using protocol;
using Xunit;

namespace Planet.Tests.Protocol
{
	/// <summary>
	/// Messages go through the game's ProtoMessageSerializer (WrldSerializer with a 4-byte big-endian
	/// length before each body); an event is framed by WrldSerializer the same way, as a server would.
	/// </summary>
	public class WireProtocolTests
	{
		/// <summary>
		/// One instance is shared by all tests; none of them changes it.
		/// </summary>
		private static readonly WrldSerializer Serializer = new WrldSerializer();

		private static byte[] Frame(object message)
		{
			var stream = new MemoryStream();
			// Writes the same 4-byte big-endian length prefix that ProtoMessageSerializer reads.
			Serializer.SerializeWithLengthPrefix(stream, message, message.GetType(), PrefixStyle.Fixed32BigEndian, 0);
			return stream.ToArray();
		}

		private static int Prefix(byte[] bytes)
		{
			// Reads the prefix most significant byte first, e.g. 00 00 01 02 gives 258.
			return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
		}

		private static pRoom RoundTrip(pRoom room)
		{
			var stream = new MemoryStream();
			Serializer.Serialize(stream, room);
			// Rewound because writing leaves the position at the end, where nothing would be read.
			stream.Position = 0;
			// Passing null lets the serializer create a new pRoom rather than fill an existing
			// one.
			return (pRoom)Serializer.Deserialize(stream, null, typeof(pRoom));
		}

		[Fact]
		public void RoomDataEventMessageComesBackEqual()
		{
			var room = new pRoom { id = 42, name = "Home", game_mode = pGameMode.CREATIVE, join_privilege = pMapPrivilege.ALL, edit_privilege = pMapPrivilege.FRIENDS };
			room.spawn_zones.Add(new pSpawnZone { name = "Zone", center = new pChunkPosition { x = 1, z = -1 } });
			var sent = new pMessage
			{
				type = pMessage.Type.ROOM_DATA_EVENT,
				room_data_event = new pRoomDataEvent
				{
					room = room,
					player = new pPlayer { user = new pUser { id = 7, nickname = "Steve" }, position = new pMapPosition { chunk_position = new pChunkPosition { x = 3, z = 4 }, x = 1.5f, y = 70, z = 2.25f } },
					weather = pWeatherState.PRECIPITATION,
					fixed_part_of_day = pPartOfDay.EVENING
				}
			};
			sent.room_data_event.subscribed_chunks.Add(new pChunkPosition { x = 3, z = 4 });

			var bytes = Frame(sent);
			var received = ProtoMessageSerializer.Deserialize(new MemoryStream(bytes));

			// The prefix counts only the body, not its own 4 bytes.
			Assert.Equal(bytes.Length - 4, Prefix(bytes));
			Assert.Equal(pMessage.Type.ROOM_DATA_EVENT, received.type);
			var data = received.room_data_event;
			Assert.Equal(42, data.room.id);
			Assert.Equal(pMapPrivilege.ALL, data.room.join_privilege);
			Assert.Equal(pMapPrivilege.FRIENDS, data.room.edit_privilege);
			Assert.Equal("Zone", Assert.Single(data.room.spawn_zones).name);
			Assert.Equal(pWeatherState.PRECIPITATION, data.weather);
			Assert.Equal(pPartOfDay.EVENING, data.fixed_part_of_day);
			Assert.Equal("Steve", data.player.user.nickname);
			// 2.25 and 1.5 are exact in binary, so exact float equality holds after the round
			// trip.
			Assert.Equal(2.25f, data.player.position.z);
			Assert.Equal(4, Assert.Single(data.subscribed_chunks).z);
			// Framing the received message again must give identical bytes: nothing was lost or
			// added.
			Assert.Equal(bytes, Frame(received));
		}

		[Fact]
		public void ActionMessageComesBackEqual()
		{
			var action = new CreateRoomAction(new pRoom { name = "Mine", game_mode = pGameMode.SURVIVAL, join_privilege = pMapPrivilege.OWNER, template_id = 3 });
			var stream = new MemoryStream();

			ProtoMessageSerializer.Serialize(stream, action);
			var bytes = stream.ToArray();
			var received = ProtoMessageSerializer.Deserialize(new MemoryStream(bytes));

			Assert.Equal(bytes.Length - 4, Prefix(bytes));
			Assert.Equal(pMessage.Type.CREATE_ROOM_ACTION, received.type);
			// Only the field matching the message type is set.
			Assert.Null(received.room_data_event);
			var room = received.create_room_action.room;
			Assert.Equal("Mine", room.name);
			Assert.Equal(pGameMode.SURVIVAL, room.game_mode);
			Assert.Equal(pMapPrivilege.OWNER, room.join_privilege);
			Assert.Equal(3, room.template_id);
			// The action never set an id, so none travels and none is flagged on arrival.
			Assert.False(room.idSpecified);
			Assert.Equal(bytes, Frame(received));
		}

		[Fact]
		public void MoveWithTheHeadAboveWaterKeepsTheBodyInWater()
		{
			// Body in water (present 4, value 8); head out of it (present 64, value 128 clear).
			var stream = new MemoryStream();
			// 4 | 8 | 64 = 76, with bit 128 left clear.
			ProtoMessageSerializer.Serialize(stream, new PlayerMoveAction(new PlayerMoveActionData { BodyContactsData = 4 | 8 | 64 }));

			var contacts = ProtoMessageSerializer.Deserialize(new MemoryStream(stream.ToArray())).player_move_action.bodyContacts;

			Assert.True(contacts.in_water);
			Assert.False(contacts.head_in_water);
		}

		[Fact]
		public void RoomFlaggedZeroIsSentAndUnflaggedFieldStaysAbsent()
		{
			// Assigning 0 still flags the field as set, so it is sent even though it equals the
			// default.
			var received = RoundTrip(new pRoom { likes = 0 });

			Assert.True(received.likesSpecified);
			Assert.Equal(0, received.likes);
			Assert.False(received.idSpecified);
			Assert.False(received.visitsSpecified);
		}

		[Fact]
		public void RoomFlaggedNullNameIsLeftOut()
		{
			// The flag is set before the name is nulled. A null name is left out, so it arrives
			// unflagged while id still travels.
			var room = new pRoom { id = 1, nameSpecified = true };
			room.name = null;

			var received = RoundTrip(room);

			Assert.False(received.nameSpecified);
			Assert.True(received.idSpecified);
		}

		[Fact]
		public void RoomEnumValueWithoutCaseThrows()
		{
			// 99 has no case in pGameMode; serializing throws instead of writing an unknown value.
			var room = new pRoom { game_mode = (pGameMode)99 };

			Assert.Throws<ProtoException>(() => Serializer.Serialize(new MemoryStream(), room));
		}
	}
}
