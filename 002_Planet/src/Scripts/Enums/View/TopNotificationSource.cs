/*
 * Sources a top notification can come from, with None as 0.
 */
namespace Planet.Scripts.Enums.View
{
    public enum TopNotificationSource
    {
        None,
		Friendship,
		ChunkRent,
		ModifyRentedChunkRestriction,
		Achievement,
		BonusReceive,
    }
}
