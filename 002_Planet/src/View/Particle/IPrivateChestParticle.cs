namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the swirl around a private chest.
    /// </summary>
    public interface IPrivateChestParticle : IParticle
    {
    }
}
