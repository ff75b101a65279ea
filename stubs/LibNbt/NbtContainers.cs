// Stand-in for the LibNbt library (namespace LibNbt.Tags): the compound and list tags.
using System;
using System.Collections.Generic;
using System.IO;
using LibNbt.Queries;

namespace LibNbt.Tags
{
    public class NbtCompound : NbtTag
    {
        public NbtCompound() : this(null) { }

        public NbtCompound(string name) : this(name, new List<NbtTag>()) { }

        public NbtCompound(string name, List<NbtTag> tags)
        {
            Name = name;
            Tags = tags;
        }

        public List<NbtTag> Tags { get; private set; }

        public override NbtTagType TagType { get { return NbtTagType.Compound; } }

        /// <summary>The child of that name; KeyNotFoundException where there is none.</summary>
        public T Get<T>(string name) where T : NbtTag
        {
            var tag = Child(name);
            if (tag == null)
            {
                throw new KeyNotFoundException("No tag '" + name + "' in compound '" + Name + "'");
            }
            return (T) tag;
        }

        /// <summary>True where this compound, or one of its tags, answers the query with a tag of type T.</summary>
        public bool Contains<T>(string query) where T : NbtTag
        {
            var tagQuery = new TagQuery(query);
            return Answers<T>(this, tagQuery) || Tags.Exists(t => Answers<T>(t, tagQuery));
        }

        /// <summary>Puts the tag in under that name, in place of a tag of the same name.</summary>
        public void Set(string name, NbtTag tag)
        {
            tag.Name = name;
            int index = Tags.FindIndex(t => (t.Name ?? string.Empty) == name);
            if (index >= 0)
            {
                Tags[index] = tag;
            }
            else
            {
                Tags.Add(tag);
            }
        }

        private static bool Answers<T>(NbtTag tag, TagQuery query) where T : NbtTag
        {
            try
            {
                return tag.Query<T>(query) != null;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        protected override NbtTag Child(string name)
        {
            return Tags.Find(t => (t.Name ?? string.Empty) == name);
        }

        internal override IEnumerable<NbtTag> Children()
        {
            return Tags;
        }

        internal override void ReadPayload(Stream stream)
        {
            Tags = new List<NbtTag>();
            NbtTagType type;
            while ((type = (NbtTagType) ReadBytes(stream, 1)[0]) != NbtTagType.End)
            {
                var tag = Create(type);
                tag.ReadTag(stream);
                Tags.Add(tag);
            }
        }

        internal override void WritePayload(Stream stream)
        {
            foreach (var tag in Tags)
            {
                tag.WriteTag(stream);
            }
            stream.WriteByte((byte) NbtTagType.End);
        }
    }

    public class NbtList : NbtTag
    {
        public NbtList() : this(null) { }

        public NbtList(string name) : this(name, new List<NbtTag>(), NbtTagType.End) { }

        public NbtList(string name, List<NbtTag> tags) : this(name, tags, NbtTagType.End) { }

        public NbtList(string name, List<NbtTag> tags, NbtTagType listType)
        {
            Name = name;
            Tags = tags;
            ListType = listType;
        }

        public List<NbtTag> Tags { get; private set; }

        /// <summary>The element type named at creation; on writing, the elements' own type wins.</summary>
        public NbtTagType ListType { get; set; }

        public override NbtTagType TagType { get { return NbtTagType.List; } }

        public NbtTag this[int index] { get { return Tags[index]; } }

        public T Get<T>(int index) where T : NbtTag
        {
            return (T) Tags[index];
        }

        internal override IEnumerable<NbtTag> Children()
        {
            return Tags;
        }

        protected override NbtTag Child(string name)
        {
            int index;
            return int.TryParse(name, out index) && index >= 0 && index < Tags.Count ? Tags[index] : null;
        }

        internal override void ReadPayload(Stream stream)
        {
            ListType = (NbtTagType) ReadBytes(stream, 1)[0];
            int count = BitConverter.ToInt32(ReadBigEndian(stream, 4), 0);
            Tags = new List<NbtTag>(Math.Max(count, 0));
            for (int i = 0; i < count; i++)
            {
                var tag = Create(ListType);
                tag.ReadPayload(stream);
                Tags.Add(tag);
            }
        }

        internal override void WritePayload(Stream stream)
        {
            var type = Tags.Count > 0 ? Tags[0].TagType : ListType;
            stream.WriteByte((byte) type);
            WriteBigEndian(stream, BitConverter.GetBytes(Tags.Count));
            foreach (var tag in Tags)
            {
                if (tag.TagType != type)
                {
                    throw new InvalidDataException("A list of " + type + " holds a " + tag.TagType);
                }
                tag.WritePayload(stream);
            }
        }
    }
}
