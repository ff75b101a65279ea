/*
 * Pair of metadata bytes; omitted constructor arguments default both to zero.
 */
namespace Planet.Model.Map.Block {
	public struct BlockMetadata {
		public BlockMetadata(byte dataLo = 0, byte dataHi = 0) : this() {
			DataLo = dataLo;
			DataHi = dataHi;
		}

		public byte DataLo { get; set; }
		public byte DataHi { get; set; }
	}
}
