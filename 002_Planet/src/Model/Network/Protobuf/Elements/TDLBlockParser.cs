/*
 * Packs and unpacks the integers used for blocks in network messages. A TDL value holds type, data
 * and light in separate bit fields, and a block index holds a block's local X, Y and Z. Actions
 * call PackPos to build block indexes and ExtractPosition to print them back.
 */
using Planet.Model.Map;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Elements
{
  class TDLBlockParser
  {
    /// <summary>
    /// These offsets are 16 and 24, so data sits in bits 16 to 23 and light in bits 24 to 31 of a
    /// TDL.
    /// </summary>
    private const int BlockDataOffset = sizeof(ushort) * 8;
    private const int BlockLightOffset = BlockDataOffset + sizeof(byte) * 8;

    public static byte ExtractData(int blockTdl)
    {
      return (byte)((blockTdl >> BlockDataOffset) & 0xff);
    }

    public static byte ExtractLight(int blockTdl)
    {
      return (byte)((blockTdl >> BlockLightOffset) & 0xff);
    }

    public static Vector3i ExtractPosition(int blockId)
    {
      var bx = blockId / (BlockDataOffset * Chunk.SIZE_Y);
      var by = (blockId % (BlockDataOffset * Chunk.SIZE_Y)) % Chunk.SIZE_Y;
      var bz = (blockId % (BlockDataOffset * Chunk.SIZE_Y)) / Chunk.SIZE_Y;

      return new Vector3i(bx, by, bz);
    }

    public static byte ExtractType(int blockTdl)
    {
      return (byte)(blockTdl & 0xffff);
    }


    public static int PackPos(Vector3i localBlockPosition)
    {
      return (
        localBlockPosition.Y
        + (localBlockPosition.Z << Chunk.SIZE_Y_BITS)
        + (localBlockPosition.X << Chunk.SIZE_YZ_BITS)
        );
    }

    /// <summary>
    /// For type 5, data 3 and light 2, 5 | 196608 | 33554432 gives 33751045, and ExtractData and
    /// ExtractLight read 3 and 2 back.
    /// </summary>
    public static int PackTDL(byte blockType, byte blockData, byte blockLight = 0)
    {
      return (
        (blockType & 0xffff)
        | (blockData << BlockDataOffset)
        | (blockLight << BlockLightOffset)
        );
    }
  }
}
