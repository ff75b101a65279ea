using Zenjector.Interface;

namespace Planet.Service.Singleplayer.Components
{
    /// <summary>
    /// Compositor of a living entity; releasing it hands back its releasable components.
    /// </summary>
    public interface ILivingEntityCompositor : ICompositor, IReleasable
    {
    }
}
