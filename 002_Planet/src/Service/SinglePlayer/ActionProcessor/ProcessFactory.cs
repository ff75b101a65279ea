/*
 * Resolves processors of type T from a Zenject container by string id on first request and caches
 * each one, so repeated lookups for a name return the same instance. Resolved processors are also
 * kept in a list for bulk access. Names that fail to resolve are not cached, so they are tried
 * again on every call. Release returns every cached processor for the caller to release and
 * empties both caches.
 */
using System.Collections.Generic;
using Planet.Enums;
using Zenject;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class ProcessFactory<T> : IProcessFactory<T>, IReleasable where T : class, IReleasable
    {
        private readonly DiContainer _diContainer;

        /// <summary>
        /// Maps each name to its processor; every processor cached here has also been appended to
        /// Processors.
        /// </summary>
        private readonly Dictionary<string, T> _actionProcesses = new Dictionary<string, T>();

        protected List<T> Processors = new List<T>();

        public ProcessFactory(DiContainer diContainer)
        {
            _diContainer = diContainer;
        }

        #region Implement IProcessFactory

        public List<T> GetAllProcessors()
        {
            // Returns a copy, so callers cannot change the internal list.
            return new List<T>(Processors);
        }

        public List<K> GetAllProcessors<K>() where K : class, IReleasable
        {
            List<K> targetList = new List<K>();
            foreach (var s in Processors)
            {
                // The `as` cast yields null for processors that are not a K, so the result has as
                // many entries as Processors, with nulls in place of non-matching processors.
                targetList.Add(s as K);
            }

            return targetList;
        }

        public virtual T GetProcessor(string actionType)
        {
            if (_actionProcesses.ContainsKey(actionType))
            {
                return _actionProcesses[actionType];
            }

            T process = _diContainer.TryResolveId<T>(actionType);
            if (process != null)
            {
                Processors.Add(process);
                _actionProcesses[actionType] = process;
            }

            return process;
        }

        public virtual K GetProcessor<K>(string type) where K : class, IReleasable
        {
            K result = null;

            if (_actionProcesses.ContainsKey(type))
            {
                result = _actionProcesses[type] as K;
            }
            else
            {
                // The resolved processor is cached as a T even when it is not a K. In that case
                // this call returns null, and later calls for the name find it in the cache.
                T process = _diContainer.TryResolveId<T>(type);
                if (process != null)
                {
                    Processors.Add(process);
                    _actionProcesses[type] = process;
                    result                 = process as K;
                }
            }

            return result;
        }


        public virtual T GetProcessorByType(string actionType, bool isSurvival)
        {
            if (_actionProcesses.ContainsKey(actionType))
            {
                return _actionProcesses[actionType];
            }

            T process = _diContainer.TryResolveId<T>(actionType);
            if (process == null)
            {
                // The fallback id appends the game type's name. For example, "X" with isSurvival
                // true is tried as "XSingleplayerSurvival". The result is cached under the plain
                // actionType, so later calls for that name return it whatever isSurvival is.
                process = _diContainer.TryResolveId<T>(actionType + (isSurvival ? GameType.SingleplayerSurvival : GameType.SingleplayerCreative).ToString());
            }

            if (process != null)
            {
                Processors.Add(process);
                _actionProcesses[actionType] = process;
            }

            return process;
        }
        
        public virtual IList<IReleasable> Release()
        {
            var releasables = new List<IReleasable>();
            // The returned list is built from the dictionary, not from the Processors list.
            foreach (var process in _actionProcesses)
            {
                releasables.Add(process.Value);
            }

            Processors.Clear();
            _actionProcesses.Clear();
            return releasables;
        }

        #endregion
    }
}
