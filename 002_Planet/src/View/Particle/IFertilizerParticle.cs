namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the sparkles of bone meal on a plant.
    /// </summary>
    public interface IFertilizerParticle : IParticle
    {
    }
}
