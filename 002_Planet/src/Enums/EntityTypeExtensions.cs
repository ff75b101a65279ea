/*
 * Classifies entity types as hostile by a fixed list of fourteen values; any type not listed,
 * including newly added ones, counts as not hostile.
 */
namespace Planet.Enums
{
	public static class EntityTypeExtensions
	{
		#region Methods

		public static bool IsHostileEntity(this EntityType value)
		{
			return 
				value == EntityType.Creeper ||
				value == EntityType.Skeleton ||
				value == EntityType.Spider ||
				value == EntityType.Slime ||
				value == EntityType.Zombie ||
				value == EntityType.ZombieBaby ||
				value == EntityType.Witch ||
				value == EntityType.Wolf ||
				value == EntityType.ZombiePigman ||
				value == EntityType.ZombiePigmanBaby||
				value == EntityType.Ghast ||
				value == EntityType.MagmaCube ||
				value == EntityType.Scorpion ||
				value == EntityType.Blaze;
		}

		#endregion
	}
}
