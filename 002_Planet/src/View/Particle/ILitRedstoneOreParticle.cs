namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the glow of redstone ore that is touched.
    /// </summary>
    public interface ILitRedstoneOreParticle : IParticle
    {
    }
}
