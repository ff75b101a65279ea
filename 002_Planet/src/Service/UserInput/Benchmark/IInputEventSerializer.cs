using System.IO;
using Zenjector.Interface;

namespace Planet.Service.UserInput.Benchmark
{
    /// <summary>
    /// Codec of one kind of recorded input event; every record starts with the event's type tag.
    /// </summary>
    public interface IInputEventSerializer : IReleasable
    {
        void Serialize(BinaryWriter writer);
    }
}
