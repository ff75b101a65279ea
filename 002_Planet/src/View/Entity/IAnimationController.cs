namespace Planet.View.Entity
{
    /// <summary>
    /// Drives the animations of an entity view; exposed by the view through
    /// IEntityView.AnimationController.
    /// </summary>
    public interface IAnimationController
    {
    }
}
