namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the smoke of an explosion.
    /// </summary>
    public interface IExplosionParticle : IParticle
    {
    }
}
