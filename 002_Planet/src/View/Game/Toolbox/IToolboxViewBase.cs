namespace Planet.View.Game.Toolbox
{
    /// <summary>
    /// Window of the toolbox (inventory, crafting, chests and the like) that can be shifted for a banner.
    /// </summary>
    public interface IToolboxViewBase : IOffsettableView
    {
    }
}
