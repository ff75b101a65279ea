/*
 * Pressure plate that passes every collision report, both start and end, straight to the base
 * UpdateState without checking what collided.
 */
using Planet.Model.Map;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
    public class WoodPressurePlateDecorator : BasePressurePlateDecorator
    {
        public WoodPressurePlateDecorator(
            IMap map,
            ISingleplayerPutBlockService putBlockService) : base(map, putBlockService)
        {
        }

        public override void OnEntityCollidedWithBlock(Vector3i position, bool isCollided)
        {
            UpdateState(position, isCollided);
        }
    }
}
