// Stand-in for the LibNbt library (namespace LibNbt.Tags): the tags that hold one value.
using System;
using System.IO;

namespace LibNbt.Tags
{
    public class NbtByte : NbtTag
    {
        public NbtByte() { }
        public NbtByte(string name, byte value) { Name = name; Value = value; }
        public byte Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.Byte; } }
        internal override void ReadPayload(Stream stream) { Value = ReadBytes(stream, 1)[0]; }
        internal override void WritePayload(Stream stream) { stream.WriteByte(Value); }
    }

    public class NbtShort : NbtTag
    {
        public NbtShort() { }
        public NbtShort(string name, short value) { Name = name; Value = value; }
        public short Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.Short; } }
        internal override void ReadPayload(Stream stream) { Value = BitConverter.ToInt16(ReadBigEndian(stream, 2), 0); }
        internal override void WritePayload(Stream stream) { WriteBigEndian(stream, BitConverter.GetBytes(Value)); }
    }

    public class NbtInt : NbtTag
    {
        public NbtInt() { }
        public NbtInt(string name, int value) { Name = name; Value = value; }
        public int Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.Int; } }
        internal override void ReadPayload(Stream stream) { Value = BitConverter.ToInt32(ReadBigEndian(stream, 4), 0); }
        internal override void WritePayload(Stream stream) { WriteBigEndian(stream, BitConverter.GetBytes(Value)); }
    }

    public class NbtLong : NbtTag
    {
        public NbtLong() { }
        public NbtLong(string name, long value) { Name = name; Value = value; }
        public long Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.Long; } }
        internal override void ReadPayload(Stream stream) { Value = BitConverter.ToInt64(ReadBigEndian(stream, 8), 0); }
        internal override void WritePayload(Stream stream) { WriteBigEndian(stream, BitConverter.GetBytes(Value)); }
    }

    public class NbtFloat : NbtTag
    {
        public NbtFloat() { }
        public NbtFloat(string name, float value) { Name = name; Value = value; }
        public float Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.Float; } }
        internal override void ReadPayload(Stream stream) { Value = BitConverter.ToSingle(ReadBigEndian(stream, 4), 0); }
        internal override void WritePayload(Stream stream) { WriteBigEndian(stream, BitConverter.GetBytes(Value)); }
    }

    public class NbtDouble : NbtTag
    {
        public NbtDouble() { }
        public NbtDouble(string name, double value) { Name = name; Value = value; }
        public double Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.Double; } }
        internal override void ReadPayload(Stream stream) { Value = BitConverter.ToDouble(ReadBigEndian(stream, 8), 0); }
        internal override void WritePayload(Stream stream) { WriteBigEndian(stream, BitConverter.GetBytes(Value)); }
    }

    public class NbtString : NbtTag
    {
        public NbtString() { }
        public NbtString(string name, string value) { Name = name; Value = value; }
        public string Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.String; } }
        internal override void ReadPayload(Stream stream) { Value = ReadString(stream); }
        internal override void WritePayload(Stream stream) { WriteString(stream, Value); }
    }
}

namespace LibNbt.Tags
{
    public class NbtByteArray : NbtTag
    {
        public NbtByteArray() { Value = new byte[0]; }
        public NbtByteArray(string name, byte[] value) { Name = name; Value = value; }
        public byte[] Value { get; set; }
        public override NbtTagType TagType { get { return NbtTagType.ByteArray; } }
        internal override void ReadPayload(Stream stream) { Value = ReadBytes(stream, BitConverter.ToInt32(ReadBigEndian(stream, 4), 0)); }
        internal override void WritePayload(Stream stream)
        {
            WriteBigEndian(stream, BitConverter.GetBytes(Value.Length));
            stream.Write(Value, 0, Value.Length);
        }
    }
}
