/*
 * Connection manager built around BaseConnectionState objects. It exposes connected, disconnected
 * and reconnecting states and a SetState method, going online to a host and port, going offline,
 * and reconnecting. It also has ping control, activity notices, action sending and events for
 * connection changes and pings.
 */
using System;
using Planet.Service.Network.ConnectionStates;
using Planet.Tools;

namespace Planet.Service.Network
{
	public interface IConnectionManager
	{
		event Action ConnectionLost;
		event Action ConnectionSuccessful;
		event Action Disconnected;
		event Action UDTDllNotFound;
		
		/// <summary>
		/// Ping results carry a bool and a long.
		/// </summary>
		event Action<bool, long> PingAction;

		BaseConnectionState ConnectedState { get; }
		/// <summary>
		/// Address and port are held together as a Couple of string and int, the same shape
		/// GoOnline takes.
		/// </summary>
		Couple<string, int> CurrentAddress { get; }
		BaseConnectionState DisconnectedState { get; }
		bool IsAutomaticReconnectAllowed { get; set; }
		bool IsConnecting { get; }
		bool IsOnline { get; }
		BaseConnectionState ReconnectingState { get; }

		void GoOffline();
		void GoOnline(Couple<string, int> serverAddressAndPort);
		void Reconnect();
		void SendAction(ProtoAction protoAction);
		/// <summary>
		/// Accepts any BaseConnectionState, not only the three exposed ones.
		/// </summary>
		void SetState(BaseConnectionState state);
		void StartPingController();
		void UserActivity();
	}
}
