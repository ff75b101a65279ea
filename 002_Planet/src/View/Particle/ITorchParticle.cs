namespace Planet.View.Particle
{
    /// <summary>
    /// Pooled effect: the flame and smoke of a torch.
    /// </summary>
    public interface ITorchParticle : IParticle
    {
    }
}
