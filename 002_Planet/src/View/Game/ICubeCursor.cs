using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game
{
    /// <summary>
    /// Provides control API of block highlighting element
    /// </summary>
    public interface ICubeCursor : ITestableComponent, IReleasable
    {
        /// <summary>
        /// Disables rendering
        /// </summary>
        void Hide();

        /// <summary>
        /// Enables rendering
        /// </summary>
        /// <param name="break">Determine if we should show block crack</param>
        /// <param name="breakTime">Block break time for animation playback speed</param>
        void Show(bool @break, float breakTime);
    }
}
