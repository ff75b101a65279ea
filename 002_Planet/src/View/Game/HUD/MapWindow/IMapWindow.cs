using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View;
using Planet.Tools.Map;
using Planet.View.Shared.Windows;
using protocol;
using Vector3 = UnityEngine.Vector3;

namespace Planet.View.Game.HUD.MapWindow
{
	/// <summary>
	/// View side of the map window. The same pVisit stamps and entity arrays pass through from
	/// IMapWindowController.
	/// </summary>
	public interface IMapWindow : Planet.View.Shared.Windows.InputWindow.IInputWindowView
	{
		void CenterOnEntity(IMapEntityData entityData);
		/// <summary>
		/// Centres by chunk position, while CenterOnEntity takes entity data.
		/// </summary>
		void CenterOnPlayer(Vector2i chunkPosition);
		/// <summary>
		/// Updates the local player position.
		/// </summary>
		void SetPlayerPosition(Vector3 position, pVisit[] stamps);
		/// <summary>
		/// Updates the entities on map
		/// </summary>
		void SetEntities(pMob[] mobs, pDroppedItem[] droppedItems, pVehicle[] vehicles);

		/// <summary>
		/// Display player profile.
		/// </summary>
		/// <param name="playerProfile">Player profile.</param>
		void ShowPlayerProfile(pPlayerProfile playerProfile);
		/// <summary>
		/// Shows the chunk visits.
		/// </summary>
		/// <param name="chunkTeleports">Chunk teleports.</param>
		void ShowChunkVisits(pLatestVisit[] chunkTeleports);
	}
}
