/*
 * Writes recorded user input events as small binary records and reads their payloads back for
 * replay. Every record starts with the event type as a 4-byte int, written by the base
 * Serialize(BinaryWriter). The type-specific fields follow in a fixed order. Each Deserialize
 * reads only the payload, so the caller must already have read the type int. Subclasses that share
 * a payload layout, a bool or a Vector2, inherit the read and write code and override only Type,
 * so the leading int is what tells their records apart.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Zenjector.Interface;

#pragma warning disable 612, 618
namespace Planet.Service.UserInput.Benchmark
{
    public abstract class InputEventSerializer : IInputEventSerializer
    {
        /// <summary>
        /// Each subclass's Type becomes the record's leading int, and a replay reader uses that int
        /// to pick the matching deserializer.
        /// </summary>
        protected abstract InputEventType Type { get; }

        public virtual IList<IReleasable> Release()
        {
            return null;
        }

        public void Serialize(BinaryWriter writer)
        {
            // BinaryWriter writes an int as 4 little-endian bytes, so the payload always starts at
            // byte offset 4.
            writer.Write((int)Type);
        }
    }

    public class OnBuildInputEvent : InputEventSerializer
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnBuild; }
        }

        public Vector2 Deserialize(BinaryReader reader)
        {
            // Reads x and then y, the order Serialize writes them. The reader must already be
            // positioned past the type int.
            return new Vector2(reader.ReadSingle(), reader.ReadSingle());
        }

        /// <summary>
        /// The record is 12 bytes: 4 for the type, then 4 each for x and y.
        /// </summary>
        public byte[] Serialize(Vector2 position)
        {
            using (MemoryStream outStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(outStream))
            {
                Serialize(writer);
                writer.Write(position.x);
                writer.Write(position.y);
                // ToArray returns only the written bytes, so each record ends right after its
                // fields and records can be stored back to back.
                return outStream.ToArray();
            }
        }
    }

    public class OnDigInputEvent : InputEventSerializer
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnDig; }
        }

        /// <summary>
        /// The two time values are written into the caller's digEventArgs rather than returned. The
        /// four reads must match the write order in Serialize.
        /// </summary>
        public Vector2 Deserialize(BinaryReader reader, DigEventArgs digEventArgs)
        {
            Vector2 position = new Vector2(reader.ReadSingle(), reader.ReadSingle());
            digEventArgs.TimeDigStart = reader.ReadSingle();
            digEventArgs.DigTimeDelay = reader.ReadSingle();
            return position;
        }

        /// <summary>
        /// The record is 20 bytes: the type int followed by four floats, which are position x and
        /// y, TimeDigStart and DigTimeDelay.
        /// </summary>
        public byte[] Serialize(Vector2 position, DigEventArgs digEventArgs)
        {
            using (MemoryStream outStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(outStream))
            {
                Serialize(writer);
                writer.Write(position.x);
                writer.Write(position.y);
                writer.Write(digEventArgs.TimeDigStart);
                writer.Write(digEventArgs.DigTimeDelay);
                return outStream.ToArray();
            }
        }
    }

    public class OnFlyDownInputEvent : InputEventSerializer
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnFlyDown; }
        }

        public bool Deserialize(BinaryReader reader)
        {
            // BinaryWriter stores a bool as one byte, so these records are 5 bytes long.
            return reader.ReadBoolean();
        }

        public byte[] Serialize(bool obj)
        {
            using (MemoryStream outStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(outStream))
            {
                Serialize(writer);
                writer.Write(obj);
                return outStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Uses the same one-bool payload as OnFlyDown but writes a different type int.
    /// </summary>
    public class OnFlyModeSetInputEvent : OnFlyDownInputEvent
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnFlyModeSet; }
        }
    }

    public class OnFlyUpInputEvent : OnFlyDownInputEvent
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnFlyUp; }
        }
    }

    public class OnLookInputEvent : InputEventSerializer
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnLook; }
        }

        public Vector3 Deserialize(BinaryReader reader)
        {
            // Reads three floats, x, y and z, so the record is 16 bytes.
            return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }

        public byte[] Serialize(Vector3 eulerAngles)
        {
            using (MemoryStream outStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(outStream))
            {
                Serialize(writer);
                writer.Write(eulerAngles.x);
                writer.Write(eulerAngles.y);
                writer.Write(eulerAngles.z);
                return outStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Uses OnBuild's Vector2 layout and differs only in its type int.
    /// </summary>
    public class OnMoveInputEvent : OnBuildInputEvent
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnMove; }
        }
    }

    /// <summary>
    /// Has no payload and no Deserialize: the record is only the 4-byte type int.
    /// </summary>
    public class OnReadyInputEvent : InputEventSerializer
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnReady; }
        }

        public byte[] Serialize()
        {
            using (MemoryStream outStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(outStream))
            {
                Serialize(writer);
                return outStream.ToArray();
            }
        }
    }

    public class OnSelectInputEvent : InputEventSerializer
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnSelect; }
        }

        public Vector2 Deserialize(BinaryReader reader, out bool isSelect)
        {
            // The flag comes before the position, matching Serialize, which writes the bool before
            // the floats. The record is 13 bytes.
            isSelect = reader.ReadBoolean();
            return new Vector2(reader.ReadSingle(), reader.ReadSingle());
        }

        public byte[] Serialize(bool isSelect, Vector2 position)
        {
            using (MemoryStream outStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(outStream))
            {
                Serialize(writer);
                writer.Write(isSelect);
                writer.Write(position.x);
                writer.Write(position.y);
                return outStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Uses the one-bool layout from OnFlyDown.
    /// </summary>
    public class OnSneakModeInputEvent : OnFlyDownInputEvent
    {
        protected override InputEventType Type
        {
            get { return InputEventType.OnSneakMode; }
        }
    }
}
