/*
 * Gives each offset within Manhattan distance Radius of the origin a dense id, using a lookup
 * table built once, so GetId maps an offset directly to a queue index.
 */
using Vector3i = Planet.Tools.Map.Vector3i;

namespace Planet.Tools.Light
{
	/// <summary>
	/// Distributes solid coords among different queues for easy access
	/// </summary>
	internal class LightQueueUtils
	{
		private static readonly int[,,] PosToId = CreateMapping();
		private const int Diameter = Radius * 2 + 1;
		public const int Radius = 15;
		/// <summary>
		/// Equals the number of ids CreateMapping assigns: 31 * 483 / 3 = 4991 offsets with
		/// |x|+|y|+|z| &lt;= 15.
		/// </summary>
		public const int QueueSize = 4991;

		public static int GetId(int dx, int dy, int dz)
		{
			// Offsets outside the cube would index out of range; offsets inside the cube but
			// beyond the diamond get -1 from the table.
			if(dx < -Radius || dx > Radius || dy < -Radius || dy > Radius || dz < -Radius || dz > Radius)
				return -1;

			return PosToId[dx + Radius, dy + Radius, dz + Radius];
		}

		private static int[,,] CreateMapping()
		{
			int id = 0;
			var result = new int[Diameter,Diameter,Diameter];
			for(int x = -Radius; x <= Radius; x++)
				for(int y = -Radius; y <= Radius; y++)
					for(int z = -Radius; z <= Radius; z++)
					{
						if(Vector3i.ManhattanDistance(Vector3i.Zero, new Vector3i(x, y, z)) <= Radius)
						{
							result[x + Radius, y + Radius, z + Radius] = id;
							// Ids go in x, then y, then z order, so (-15,0,0) gets 0.
							id++;
						}
						else
							result[x + Radius, y + Radius, z + Radius] = -1;
					}

			return result;
		}

	}
}
