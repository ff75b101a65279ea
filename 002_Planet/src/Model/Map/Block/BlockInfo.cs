/*
 * Plain value holding a block's coordinates, chunk, type and data byte.
 */
namespace Planet.Model.Map.Block {
	public struct BlockInfo {
		public short x;
		public short y;
		public short z;
		public int chunkX;
		public int chunkZ;
		public byte blockType;
		public byte BlockData { get; set; }
	}
}
