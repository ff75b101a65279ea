/*
 * Resolves decorators from the Zenject container by id, using the enum member's name as the id, so
 * each DecoratorType needs a binding registered under that name.
 */
using Planet.Enums;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Zenject;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
    public class DecoratorFactory : IDecoratorFactory
    {
        private readonly DiContainer _kernel;

        public DecoratorFactory(DiContainer kernel)
        {
            _kernel = kernel;
        }

        public IDecorator CreateDecorator(DecoratorType type)
        {
            return _kernel.ResolveId<IDecorator>(type.ToString());
        }
    }
}
