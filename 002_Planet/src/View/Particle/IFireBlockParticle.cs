namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the flames and smoke of a burning block.
    /// </summary>
    public interface IFireBlockParticle : IParticle
    {
    }
}
