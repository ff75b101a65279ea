using Planet.Model.Entity;
using Planet.Model.Map.Item;
using Planet.Model.Atlas;
using Planet.Model.Options;
using Planet.Tools.Map;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management API of dropped items
    /// </summary>
    public interface IDroppableItemView : IMapEntityView
    {
        /// <summary>
        /// Gets the instance of view's model <see cref="IDroppableItem"/>
        /// </summary>
        IDroppableItem DroppableItem { get; }

        /// <summary>
        /// Initializes view's state
        /// </summary>
        /// <param name="mapEntity">Provide info to setup internal map entity</param>
        /// <param name="itemStack">Provide info to setup item view</param>
        /// <param name="atlasResources">Supplies access to atlas textures</param>
        /// <param name="setupProtocolSettings">Provide info to setup static/dynamic rendering options</param>
        void Initialize(protocol.pMapEntity mapEntity, ItemStack itemStack, IAtlasResources atlasResources, ISetupProtocolSettings setupProtocolSettings);

        /// <summary>
        /// Enables/disables the item's animation
        /// </summary>
        /// <param name="enable">A flag, which determines the item's animation state (enabled/disabled)</param>
        void EnableAnimation(bool enable);
    }
}
