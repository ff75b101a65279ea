namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the burst of a cauldron that explodes.
    /// </summary>
    public interface IExplosionCauldronParticle : IParticle
    {
    }
}
