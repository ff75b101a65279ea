/*
 * Creates an IDecorator for a given DecoratorType value.
 */
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public interface IDecoratorFactory
    {
        Generator.IDecorator CreateDecorator(Enums.DecoratorType type);
    }
}
