/*
 * Declares a releasable processor that turns a ProtoAction into a list of Vector2i chunk
 * positions.
 */
using System.Collections.Generic;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public interface IBaseActionProcess : IReleasable
    {
        List<Vector2i> Process(ProtoAction action);
    }
}
