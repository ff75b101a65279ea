using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using protocol;
using Xunit;

namespace Planet.Tests.Rooms
{
	/// <summary>
	/// A friend in the game at the same time as the player: the game can't be booted twice in one
	/// process, so the friend is a second connection to the game server stand-in, framing messages as
	/// the game's ProtoMessageSerializer does. It only signs in and joins a room.
	/// </summary>
	internal sealed class FriendConnection : IDisposable
	{
		private static readonly WrldSerializer Serializer = new WrldSerializer();

		private readonly TcpClient _client;
		private readonly NetworkStream _stream;
		private readonly BlockingCollection<pMessage> _received = new BlockingCollection<pMessage>();

		public FriendConnection(string nickname)
		{
			_client = new TcpClient("127.0.0.1", GameServer.Server.Port);
			_stream = _client.GetStream();
			new Thread(Read) { IsBackground = true }.Start();
			Send(new pMessage
			{
				type = pMessage.Type.REGISTER_ACTION,
				register_action = new pRegisterAction
				{
					register_credentials = new pRegisterCredentials { type = pCredentialsType.GUEST, device_id = nickname, nickname = nickname },
					language = "en"
				}
			});
			var credentials = WaitFor(pMessage.Type.REGISTER_SUCCEEDED_EVENT).register_succeeded_event.login_credentials;
			Send(new pMessage { type = pMessage.Type.LOGIN_ACTION, login_action = new pLoginAction { login_credentials = credentials } });
			Id = WaitFor(pMessage.Type.LOGIN_SUCCEEDED_EVENT).login_succeeded_event.user_account.user.id;
		}

		public long Id { get; }

		/// <summary>Joins the room as the client of the configuration mode does.</summary>
		public void Join(long roomId, int modeId)
		{
			Send(new pMessage { type = pMessage.Type.JOIN_MAP_ACTION, join_map_action = new pJoinMapAction { room_id = roomId, client_mode = modeId } });
			WaitFor(pMessage.Type.ROOM_DATA_EVENT);
		}

		public void Dispose()
		{
			_client.Close();
		}

		private void Send(pMessage message)
		{
			Serializer.SerializeWithLengthPrefix(_stream, message, typeof(pMessage), PrefixStyle.Fixed32BigEndian, 0);
		}

		private pMessage WaitFor(pMessage.Type type)
		{
			pMessage message;
			while (_received.TryTake(out message, TimeSpan.FromSeconds(10)))
			{
				if (message.type == type)
				{
					return message;
				}
			}
			Assert.Fail("the friend got no " + type);
			return null;
		}

		private void Read()
		{
			try
			{
				pMessage message;
				while ((message = (pMessage) Serializer.DeserializeWithLengthPrefix(_stream, null, typeof(pMessage), PrefixStyle.Fixed32BigEndian, 0)) != null)
				{
					_received.Add(message);
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}
	}
}
