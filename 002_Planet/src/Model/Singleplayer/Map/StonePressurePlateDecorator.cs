using Planet.Model.Map;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
    /// <summary>
    /// Stone plates react only to living entities, so a dropped item does not press them.
    /// </summary>
    public class StonePressurePlateDecorator : BasePressurePlateDecorator
    {
        public StonePressurePlateDecorator(
            IMap map,
            ISingleplayerPutBlockService putBlockService) : base(map, putBlockService)
        {
        }

        public override void OnLivingEntityCollidedWithBlock(Vector3i position, bool isCollided)
        {
            UpdateState(position, isCollided);
        }
    }
}
