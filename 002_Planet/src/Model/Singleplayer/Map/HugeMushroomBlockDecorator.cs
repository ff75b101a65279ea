/*
 * Makes every variant of this block drop with damage value 0.
 */
namespace Planet.Model.Singleplayer.Map
{
    internal class HugeMushroomBlockDecorator : BlockDecorator
    {
        public override byte DamageDropped(byte blockMetaData)
        {
            return 0;
        }
    }
}
