/*
 * Declares a releasable factory over releasable processors of type T, looked up by a string type,
 * with generic overloads that return processors of another releasable class K.
 */
using System.Collections.Generic;
using Planet.Service.Singleplayer.ActionProcessor;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public interface IProcessFactory<T> : IReleasable where T : class, IReleasable
    {
        List<T> GetAllProcessors();
        List<K> GetAllProcessors<K>() where K : class, IReleasable;
        T GetProcessor(string type);
        K GetProcessor<K>(string type) where K : class, IReleasable;
        /// <summary>
        /// The selection also takes isSurvival, so callers must state the game mode along with the
        /// action type.
        /// </summary>
        T GetProcessorByType(string actionType, bool isSurvival);
    }
}
