using Planet.Tools.Map;
using protocol;
using Vector3 = UnityEngine.Vector3;

namespace Planet.Controller.Game.Windows.MapWindow
{
	/// <summary>
	/// Map window controller. Server protocol objects such as pPlayer and pRoom are passed straight
	/// in.
	/// </summary>
	public interface IMapWindowController : IViewController
	{
		/// <summary>
		/// Read together with UnHideMainViews below.
		/// </summary>
		bool AreMainViewsShown {get; }

		void UnHideMainViews();
		/// <summary>
		/// Differs from ProcessPlayerEnterMapEvent by one word. This one takes isFriend, and the
		/// other updates chunk info on teleport, so keep the two calls apart.
		/// </summary>
		void ProcessPlayerEnteredMapEvent(pPlayer playerInfo, bool isFriend);
		/// <summary>
		/// Updates the chunks info from EnterMap (at the moment when teleport is occured
		/// </summary>
		void ProcessPlayerEnterMapEvent(pPlayer playerInfo);
		/// <summary>
		/// Processes the player exited event.
		/// </summary>
		/// <param name="playerInfo">Player info.</param>
		void ProcessPlayerExitMapEvent(pPlayer playerInfo);
		/// <summary>
		/// Processes the player moved event.
		/// </summary>
		/// <param name="playerInfo">Player info last state.</param>
		void ProcessPlayerMovedEvent(pPlayer playerInfo);
		/// <summary>
		/// Processes the player chunk changed event.
		/// </summary>
		/// <param name="playerInfo">Current data sended by server</param>
		void ProcessPlayerChunkChangedEvent(pPlayer playerInfo);
		/// <summary>
		/// Updates the chunks.
		/// </summary>
		void SetChunks(pRoom room);
		/// <summary>
		/// The local player is set here, apart from the other players given to the Process methods.
		/// </summary>
		void SetLocalPlayer(pPlayer local);
		/// <summary>
		/// Sets the player position.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="stamps">Player tp log for last 5 minutes</param>
		void SetPlayerPosition(Vector3 position, pVisit[] stamps);
		/// <summary>
		/// Update entities on map
		/// </summary>
		void UpdateEntities(pMob[] mobs, pDroppedItem[] droppedItems, pVehicle[] vehicles);

		/// <summary>
		/// Get player profile.
		/// </summary>
		/// <param name="playerId">Player identifier.</param>
		void GetPlayerProfile(long playerId);

		/// <summary>
		/// Processes the player profile loaded event.
		/// </summary>
		void ProcessPlayerProfileLoadedEvent(pPlayerProfile playerProfile);

		/// <summary>
		/// Processes the chunk visits loaded event.
		/// </summary>
		/// <param name="chunkTeleports">Chunk teleports.</param>
		void ProcessChunkVisitsLoadedEvent(pLatestVisit[] chunkTeleports);
	}
}
