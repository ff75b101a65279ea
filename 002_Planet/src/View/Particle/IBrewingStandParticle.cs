namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the bubbles over a brewing stand.
    /// </summary>
    public interface IBrewingStandParticle : IParticle
    {
    }
}
