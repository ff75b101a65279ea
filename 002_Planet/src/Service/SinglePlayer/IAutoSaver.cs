/*
 * Declares a saver controlled by Start and Stop that raises AutoSaveChunks, a parameterless event.
 */
using System;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer
{
    public interface IAutoSaver : IReleasable
    {
        event Action AutoSaveChunks;

        void Start();
        void Stop();
    }
}
