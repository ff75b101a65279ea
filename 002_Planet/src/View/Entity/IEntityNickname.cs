using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Entity
{
    /// <summary>
    /// Some entities such as players, traders and enemies can display their nicknames.
    /// Where to draw this text is calculated and provided by game tools which then
    /// retrieve data from entity that will display it.
    /// </summary>
    public interface IEntityNickname
    {
        /// <summary>
        /// Determines whether the text should be drawn on the screen or not
        /// </summary>
        bool IsOverlay { get; }

        /// <summary>
        /// Determines entity visibilty. If true then the text should be drawn
        /// on the surface unconditionally and its position must be updated
        /// constantly
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Returns name of the entity. For online players it is a nickname
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets color to display entity name in that color
        /// </summary>
        Color NameColor { get; }

        /// <summary>
        /// Unity game world space position of the entity
        /// </summary>
        Vector3 WorldPosition { get; }
    }
}
