/*
 * Declares a named, releasable component that IEntityComponent builds on.
 */
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.Components
{
    public interface IComponent: IReleasable
    {
        string Name { get; }
    }
}
