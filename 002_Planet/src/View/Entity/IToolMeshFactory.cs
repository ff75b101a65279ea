using Planet.Enums;
using UnityEngine;

namespace Planet.View.Entity
{
    /// <summary>
    /// Gives one shared mesh per tool type. Callers must not change the returned mesh.
    /// </summary>
    public interface IToolMeshFactory
    {
        /// <summary>
        /// Returns mesh by name from itemlist atlas
        /// </summary>
        /// <param name="type">Unique name of mesh</param>
        Mesh this[ToolType type] { get; }
    }
}
