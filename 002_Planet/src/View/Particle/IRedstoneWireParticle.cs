namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the red dust over powered redstone wire.
    /// </summary>
    public interface IRedstoneWireParticle : IParticle
    {
    }
}
