using System.Collections;
using Zenjector.Interface;

namespace Planet.Tools.Engine.CoroutineExecutor
{
    /// <summary>
    /// StopAll halts every coroutine started through this executor.
    /// </summary>
    public interface ICoroutineExecutor : ITestableComponent
    {
        /// <summary>
        /// Starts the coroutine at Main thread.
        /// </summary>
        void StartCoroutine(IEnumerator coroutine);

        /// <summary>
        /// Stops the all.
        /// </summary>
        void StopAll();
    }
}
