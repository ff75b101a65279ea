using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Birch: a standard tree of birch wood and leaves, 5 to 7 logs high, or 5 to 13 as a mega
    /// birch.
    /// </summary>
    public class BirchDecorator : StandardTreeDecorator
    {
        private readonly bool _isMega;

        public BirchDecorator(IBlockDataFactory blockDataFactory, bool isMega)
            : base(blockDataFactory)
        {
            _isMega = isMega;
            TreeData = new TreeData(17, 2, 18, 2);
        }

        public override DecoratorType Type => _isMega ? DecoratorType.MegaBirch : DecoratorType.Birch;

        protected override int TrunkLengthMax => _isMega ? 14 : 8;

        protected override int TrunkLengthMin => 5;
    }
}
