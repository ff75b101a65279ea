using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game
{
    /// <summary>
    /// Provides hightlighting-control API of block in the game world
    /// </summary>
    public interface IBlockInteractionView : IReleasable
    {
        /// <summary>
        /// Hides cube cursor
        /// </summary>
        void HideBlockHighlighting();

        /// <summary>
        /// Shows cube cursor
        /// </summary>
        /// <param name="position">Block position</param>
        /// <param name="breakTime">Break time</param>
        /// <param name="showBreak">Show break part of cursor. Enabled or not</param>
        void HighlightBlock(Vector3i position, float breakTime = 1, bool showBreak = false);
    }
}
