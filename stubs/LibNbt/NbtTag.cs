// Stand-in for the LibNbt library (namespace LibNbt.Tags): named binary tags, read and written in the
// big-endian NBT format. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LibNbt.Queries;

namespace LibNbt.Tags
{
    public enum NbtTagType : byte
    {
        End = 0,
        Byte = 1,
        Short = 2,
        Int = 3,
        Long = 4,
        Float = 5,
        Double = 6,
        ByteArray = 7,
        String = 8,
        List = 9,
        Compound = 10,
        IntArray = 11,
        TAG_Int = Int
    }

    public abstract class NbtTag
    {
        public string Name { get; set; }

        public abstract NbtTagType TagType { get; }

        /// <summary>Answers this tag when the query is empty.</summary>
        public T Query<T>() where T : NbtTag
        {
            return Query<T>(string.Empty);
        }

        public T Query<T>(string query) where T : NbtTag
        {
            return Query<T>(new TagQuery(query));
        }

        /// <summary>
        /// The query reads this tag as the root of a tree: "/A/B" is this tag where it is named A, then
        /// its child B; "//A/B" is the first tag named A among this one and all below it, then its
        /// child B. A first name that fits no tag, or a tag of another type at the end, answers null;
        /// a child missing after it throws KeyNotFoundException.
        /// </summary>
        public T Query<T>(TagQuery query) where T : NbtTag
        {
            if (query.Parts.Count == 0)
            {
                return this as T;
            }
            NbtTag tag = query.FromAnyDepth ? Find(query.Parts[0]) : (Name ?? string.Empty) == query.Parts[0] ? this : null;
            if (tag == null)
            {
                return null;
            }
            for (int i = 1; i < query.Parts.Count; i++)
            {
                tag = tag.Child(query.Parts[i]);
                if (tag == null)
                {
                    throw new KeyNotFoundException("No tag '" + query.Parts[i] + "' in " + query);
                }
            }
            return tag as T;
        }

        private NbtTag Find(string name)
        {
            if ((Name ?? string.Empty) == name)
            {
                return this;
            }
            foreach (var child in Children())
            {
                var found = child.Find(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal virtual IEnumerable<NbtTag> Children()
        {
            return new NbtTag[0];
        }

        protected virtual NbtTag Child(string name)
        {
            return null;
        }

        /// <summary>Reads the name and payload; the type byte before them has been read by the caller.</summary>
        public void ReadTag(Stream stream)
        {
            Name = ReadString(stream);
            ReadPayload(stream);
        }

        /// <summary>Writes the type byte, the name and the payload.</summary>
        public void WriteTag(Stream stream)
        {
            stream.WriteByte((byte) TagType);
            WriteString(stream, Name ?? string.Empty);
            WritePayload(stream);
        }

        internal abstract void ReadPayload(Stream stream);

        internal abstract void WritePayload(Stream stream);

        internal static NbtTag Create(NbtTagType type)
        {
            switch (type)
            {
                case NbtTagType.Byte: return new NbtByte();
                case NbtTagType.Short: return new NbtShort();
                case NbtTagType.Int: return new NbtInt();
                case NbtTagType.Long: return new NbtLong();
                case NbtTagType.Float: return new NbtFloat();
                case NbtTagType.Double: return new NbtDouble();
                case NbtTagType.ByteArray: return new NbtByteArray();
                case NbtTagType.String: return new NbtString();
                case NbtTagType.List: return new NbtList();
                case NbtTagType.Compound: return new NbtCompound();
                default: throw new InvalidDataException("Unknown NBT tag type " + (int) type);
            }
        }

        internal static byte[] ReadBytes(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return buffer;
        }

        internal static byte[] ReadBigEndian(Stream stream, int count)
        {
            var bytes = ReadBytes(stream, count);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        internal static void WriteBigEndian(Stream stream, byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            stream.Write(bytes, 0, bytes.Length);
        }

        internal static string ReadString(Stream stream)
        {
            int length = BitConverter.ToUInt16(ReadBigEndian(stream, 2), 0);
            return Encoding.UTF8.GetString(ReadBytes(stream, length));
        }

        internal static void WriteString(Stream stream, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            WriteBigEndian(stream, BitConverter.GetBytes((ushort) bytes.Length));
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
