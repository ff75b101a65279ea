using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides control API of the trader entity
    /// </summary>
    public interface ITraderEntityView : IMapEntityView, IEntityNickname
    {
        /// <summary>
        ///  Sets a transformation object, which will be view's look-at 
        /// </summary>
        /// <param name="transform">Target transformation object</param>
        void SetLookObjectTransform(ITransform transform);
    }
}
