using UnityEngine;
using Zenjector.Interface;

using Planet.Tools;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides control API of players hand
    /// </summary>
    public interface IPlayerHand : ITestableComponent, IReleasable
    {
        /// <summary>
        /// Gets reference to player hand animation
        /// </summary>
        Animation Animation { get; }

        /// <summary>
        /// Gets reference to animation event handler
        /// </summary>
        AnimationEventHandler AnimationEventHandler { get; }

        /// <summary>
        /// Gets camera reference
        /// </summary>
        Camera Camera { get; }

        /// <summary>
        /// Gets transform object of GameObject that represent any item in the hand 
        /// </summary>
        Transform ItemGameObjectTransform { get; }

        /// <summary>
        /// Gets mesh filter, which contains mesh of tool model
        /// </summary>
        MeshFilter ModelFilter { get; }

        /// <summary>
        /// Gets GameObject container of tool related 3D model
        /// </summary>
        GameObject ModelGameObject { get; }

        /// <summary>
        /// Gets mesh renderer that is used visually render tool model
        /// </summary>
        MeshRenderer ModelRenderer { get; }

        /// <summary>
        /// Gets tools end-point for attack range operations
        /// </summary>
        Transform ToolEndPoint { get; }
    }
}
