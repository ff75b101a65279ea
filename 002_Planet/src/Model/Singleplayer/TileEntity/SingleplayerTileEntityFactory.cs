/*
 * Creates tile entities by resolving ISingleplayerTileEntity from the Zenject container, using the
 * given name as the binding id. Each name therefore needs a matching id-bound registration.
 */
using System.Collections.Generic;
using Zenject;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerTileEntityFactory : ISingleplayerTileEntityFactory
    {
        private readonly DiContainer _kernel;

        public SingleplayerTileEntityFactory(DiContainer kernel)
        {
            _kernel = kernel;
        }
        
        public IList<IReleasable> Release() => null;
        public ISingleplayerTileEntity CreateTileEntity(string name) =>
            _kernel.ResolveId<ISingleplayerTileEntity>(name);
    }
}
