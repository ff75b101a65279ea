namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the sparks popping out of lava.
    /// </summary>
    public interface ILavaParticle : IParticle
    {
    }
}
