using Planet.Model.Map;
using BlockMaterial = Planet.Model.Map.Block.Material.BlockMaterial;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A cast fishing hook: a 0.25 box falling under gravity until it floats on water.
    /// </summary>
    public class FishingHookEntity : MapEntity, IFishingHookEntity
    {
        public FishingHookEntity(IMap map) : base(map)
        {
            IsGravity = true;
        }

        public override float Height
        {
            get { return 0.25f; }
        }

        public override float Width
        {
            get { return 0.25f; }
        }

        public bool IsInWater()
        {
            return Map.GetBlockMaterial(Position3I.X, Position3I.Y, Position3I.Z) == BlockMaterial.Water;
        }
    }
}
