using Planet.Model.Map.Item;
using Planet.Model.Network.Multiplayer;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.View.Entity
{
    /// <summary>
    /// Provides management methods of mob entity views
    /// </summary>
    public interface IMobEntityView : IMapEntityView
    {
        /// <summary>
        /// Gets model instance related to this view
        /// </summary>
        Model.Entity.IMobEntity Mob { get; }

        /// <summary>
        /// Gets skinned mesh renderer of mob model
        /// </summary>
        SkinnedMeshRenderer ModelRenderer { get; }

        /// <summary>
        /// Gets or sets scale of mob model
        /// </summary>
        Vector3 ModelScale { get; set; }

        /// <summary>
        /// Plays attack animation depending on selected tool
        /// </summary>
        void AttackAnimation();

        /// <summary>
        /// Changes entity rendering mode to off (not visible to player)
        /// </summary>
        void Die();

        /// <summary>
        /// Sets default entity rendering mode to on (visible to player)
        /// </summary>
        void Resurrect();

        /// <summary>
        /// Changes the color of objects when you keep the cursor on it 
        /// </summary>
        /// <param name="state">Flag that indicates selecting (true) or deselecting (false) object</param>
        /// <param name="size">Size of mob</param>
        void SetHighlight(bool state, float size);
    }
}
