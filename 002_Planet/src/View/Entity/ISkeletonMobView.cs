namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management API of skeleton box related entities
    /// </summary>
    public interface ISkeletonMobView : IArmoredMobEntityView, IArmedMobEntityView
    {
        /// <summary>
        /// Stops target acquisition
        /// </summary>
        void StopAimingAnimation();
    }
}
