namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the flames and smoke of a lit furnace.
    /// </summary>
    public interface IFurnaceParticle : IParticle
    {
    }
}
