/*
 * Releasable view with only a Show call and a Close call.
 */
using Zenjector.Interface;

namespace Planet.View.Shared.BlockingCollider
{
    public interface IBlockingCollider : IReleasable
    {
        void Close();
        void Show();
    }
}
