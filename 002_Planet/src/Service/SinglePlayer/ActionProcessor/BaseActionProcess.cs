/*
 * Base for protobuf action processors: keeps the shared event service for subclasses and gives
 * Process and Release as the contract.
 */
using System.Collections.Generic;
using Planet.Service.Network;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public abstract class BaseActionProcess : IBaseActionProcess
    {
        public abstract List<Vector2i> Process(ProtoAction action);

        protected BaseActionProcess(IProcessEventService processEventService)
        {
            ProcessEventService = processEventService;
        }

        protected IProcessEventService ProcessEventService;

        public virtual IList<IReleasable> Release()
        {
            // A fresh list so subclasses can append their own releasables.
            return new List<IReleasable>();
        }
    }
}
