/*
 * Packs one map cell into a value type. Data holds five bits of metadata plus flag bits that
 * BlockDataFactory sets: 32 means fully opaque, 64 visible and 128 solid. Light holds block light
 * in its high nibble and sky light in its low nibble. Copies are independent, so changes to a copy
 * do not reach the map.
 */
using Planet.Enums;

namespace Planet.Model.Map.Block
{
    public struct BlockData
    {
        public byte FacesMask { get; set; }
        public byte Data { get; set; }
        public byte Light { get; set; }
        public byte Id { get; private set; }

        public byte Metadata => (byte) (Data & 31);
        public bool IsBlockVisible => (Data & BlockDataFactory.VisibleBlockMask) != 0;
        public bool IsTransparent => (Data & BlockDataFactory.OpaqueBlockMask) == 0;
        /// <summary>
        /// Stub cells count as opaque even without the solid flag.
        /// </summary>
        public bool IsOpaque => (Data & BlockDataFactory.SolidBlockMask) != 0 || IsStub;
        public bool IsStub => Id == (int) BlocksList.StubBlock;
        
        public byte BlockLight {
            get { return (byte)(Light >> 4); }
            // Each setter keeps the other nibble and masks the new value to 4 bits, so setting 18
            // stores 2.
            set { Light = (byte)((Light & 0x0F) | ((value & 0x0F) << 4)); }
        }

        public byte SkyLight {
            get { return (byte) (Light & 0x0F); }
            set { Light = (byte) ((Light & 0xF0) | (value & 0x0F)); }
        }
        
        public bool IsEmpty => Id == 0;
        public bool IsDestroyable => !IsEmpty && !IsFluid && !IsStub && Id != (int) BlocksList.Portal;
        public bool IsIndestructible => Id == (int) BlocksList.Bedrock;

        public bool IsFluid => Id == (int) BlocksList.Water || Id == (int) BlocksList.StillWater
                                                            || Id == (int) BlocksList.Lava || Id == (int) BlocksList.StillLava;
        public bool IsPartlyTransparent => Id == (int) BlocksList.Torches || Id == (int) BlocksList.WoodenPlate 
                                                                          || Id == (int) BlocksList.StoneButton;
        
        public BlockData(byte id, byte data = 0, byte skyLight = 1, byte blockLight = 1) : this()
        {
            Id = id;
            Data = data;
            Light = (byte)((blockLight << 4) | (skyLight));
        }

        public BlockData(Block block, byte data = 0) : this()
        {
            Id = block != null ? block.Id : (byte) 0;
            Data = data;
            // 0x11 means sky light 1 and block light 1, matching the defaults of the first
            // constructor.
            Light = 0x11;
        }

        public BlockData(Block block, byte data, byte light) : this()
        {
            Id = block != null ? block.Id : (byte) 0;
            Data = data;
            Light = light;
        }
    }
}
