/// <summary>
/// States the owned-room window can show, covering game modes, room creation and several room
/// lists.
/// </summary>
public enum OwnedRoomWindowState
{
	Creative,
	
	Survival,

	Create,
	
	OwnMaps,
	
	FriendsRooms,
	
	Find,
	
	RecentRooms
}
