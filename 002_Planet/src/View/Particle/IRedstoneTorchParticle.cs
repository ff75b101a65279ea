namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the red smoke of a lit redstone torch.
    /// </summary>
    public interface IRedstoneTorchParticle : IParticle
    {
    }
}
