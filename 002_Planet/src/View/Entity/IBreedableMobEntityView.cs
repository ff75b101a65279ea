namespace Planet.View.Entity
{
    /// <summary>
    /// Provides API for controlling breedable mob 
    /// </summary>
    public interface IBreedableMobEntityView : IMobEntityView
    {
        /// <summary>
        /// Returns whether mobe is baby or grown up
        /// </summary>
        bool IsBaby { get; }
    }
}
