/*
 * A crops decorator whose only change from CropsBlockDecorator is a MaxAge of 3. All injected
 * services are passed straight to the base constructor.
 */
using Planet.Model.Map;
using Planet.Service.Environment;
using Planet.Service.SinglePlayer;

namespace Planet.Model.Singleplayer.Map
{
    public class BeetrootBlockDecorator : CropsBlockDecorator
    {
        protected override int MaxAge => 3;
        
        public BeetrootBlockDecorator(IMap map, ISunLightService sunLightService,
            ISingleplayerPutBlockService putBlockService, IBlockDecoratorSet blockSet) : base(map,
            sunLightService, putBlockService, blockSet)
        {
        }
    }
}
