using System.Collections;
using Zenjector.Interface;

namespace Planet.Tools.Engine.CoroutineExecutor
{
    /// <summary>
    /// StopAll halts every coroutine started through this executor.
    /// </summary>
    public interface ICoroutineExecutor : ITestableComponent
    {
        void StartCoroutine(IEnumerator coroutine);

        void StopAll();
    }
}
