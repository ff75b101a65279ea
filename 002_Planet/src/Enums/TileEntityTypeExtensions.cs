/*
 * Maps a block id byte to its tile entity type, falling back to None.
 */
namespace Planet.Enums
{
	public static class TileEntityTypeExtensions
	{
		public static TileEntityType GetTileEntityTypeByBlockId(this byte blockId)
		{
			switch (blockId)
			{
				case 54:
					return TileEntityType.Chest;
				// Ids 61 and 62 both map to Furnace.
				case 61:
				case 62:
					return TileEntityType.Furnace;
				case 117:
					return TileEntityType.Brewing;
				case 158:
					return TileEntityType.Dropper;
				case 23:
					return TileEntityType.Dispenser;
				// Any id not listed above, including 0, gives None.
				default:
					return TileEntityType.None;
			}
		}
	}
}
