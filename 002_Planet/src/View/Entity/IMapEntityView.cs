using System;
using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management methods of entity views
    /// </summary>
    public interface IMapEntityView : IEntityView
    {
        /// <summary>
        /// Raised with the view and its new block position when the entity moves into a different
        /// block.
        /// </summary>
        event Action<IMapEntityView, Vector3i> PositionChanged;
        
        /// <summary>
        /// Raised when a movement requested through MoveTo has finished.
        /// </summary>
        event Action<IEntityView> MovementCompleted;

        /// <summary>
        /// Delay before the view is removed from the scene, giving a death or despawn animation
        /// time to play out.
        /// </summary>
        int DelayTimeBeforeRemoval { get; }

        /// <summary>
        /// True once the view has been destroyed; callers should stop touching it after that.
        /// </summary>
        bool IsDestroyed { get; }

        /// <summary>
        /// Can be called when view interaction with model is over
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Whether the entity is currently rendered. It is updated by CheckVisibility according to
        /// distance from the player.
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Gets model that is assigned to this view
        /// </summary>
        Model.Entity.IMapEntity MapEntity { get; }

        /// <summary>
        /// Checks movement state in order to play correct entity animation
        /// </summary>
        bool IsMoving { get; }
        
        /// <summary>
        /// Compares the current position with the last known block and raises PositionChanged when
        /// they differ.
        /// </summary>
        void CheckPositionChange();

        /// <summary>
        /// Checks and changes current entity rendering mode, according to vicinity to the player
        /// </summary>
        void CheckVisibility();

        /// <summary>
        /// Initializes view's state
        /// </summary>
        /// <param name="mapEntity">Provides info to set up model</param>
        void Initialize(protocol.pMapEntity mapEntity);

        /// <summary>
        /// Moves entity to the specified location
        /// </summary>
        /// <param name="move">Translocation parameters</param>
        bool MoveTo(EntityMove move);

        /// <summary>
        /// Temporary set color for display.
        /// Doesn't destroy current material of block.
        /// </summary>
        /// <param name="color">Color for display</param>
        void SetColor(Color color);

        /// <summary>
        /// Allows to switch entity shadow on or off depending on block light
        /// if such setting was not disabled in graphic options.
        /// </summary>
        /// <param name="state">A bool flag, which determines whether the shader will receive shadow depending on the brightness</param>
        void SetInLookDistanceShadow(bool state);

        /// <summary>
        /// Used for static shadow calculation (in view frustum or not)
        /// </summary>
        /// <param name="state">A bool flag, which determines whether the shader will receive default shadow</param>
        void SetOptionsConditionForShadow(bool state);

        /// <summary>
        /// Updates parameters of instance.
        /// Must be call on every server's 'FragmentObjectsResponse' message that contains object to update.
        /// </summary>
        /// <param name="mapEntity">Represents type of object to update</param>
        void UpdateEntityInfo(protocol.pMapEntity mapEntity);

        /// <summary>
        /// Temporary set color for display.
        /// Doesn't destroy current material of block.
        /// </summary>
        /// <param name="color">Color for display</param>
        void VisualizeDamage(Color color);
    }
}
