/*
 * Releasable lookup of BlockDecorator entries by integer id or by name.
 */
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Map
{
    public interface IBlockDecoratorSet : IReleasable
    {
        BlockDecorator this[int id] { get; }
        BlockDecorator this[string name] { get; }
    }
}
