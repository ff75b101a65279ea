/*
 * Relays map region data between the network services and local listeners. ActivatePortal sends a
 * request through the action service. When the event service raises MapRegionsReceived, the list
 * is passed on unchanged as MapRegionsEvent. Release unsubscribes, drops all listeners and
 * references, and returns null instead of a list.
 */
using System;
using System.Collections.Generic;
using Planet.Service.Network;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Survival
{
    public class PortalActivationService : IPortalActivationService
    {
        public event Action<List<pMapRegion>> MapRegionsEvent;

        private IProcessActionService _processActionService;
        private IProcessEventService _processEventService;

        public PortalActivationService(IProcessActionService processActionService, IProcessEventService processEventService)
        {
            _processActionService = processActionService;
            _processEventService = processEventService;
            _processEventService.MapRegionsReceived += ProcessEventServiceOnMapRegionsReceivedEvent;
        }

        public void ActivatePortal()
        {
            _processActionService.GetMapRegionsAction();
        }

        public IList<IReleasable> Release()
        {
            _processEventService.MapRegionsReceived -= ProcessEventServiceOnMapRegionsReceivedEvent;
            MapRegionsEvent = null;
            _processActionService = null;
            _processEventService = null;
            return null;
        }

        private void ProcessEventServiceOnMapRegionsReceivedEvent(List<pMapRegion> pMapRegions)
        {
            OnMapRegionsReceivedEvent(pMapRegions);
        }

        private void OnMapRegionsReceivedEvent(List<pMapRegion> pMapRegions)
        {
            // The null-conditional call does nothing when no listener is attached, including after
            // Release has cleared the event.
            MapRegionsEvent?.Invoke(pMapRegions);
        }
    }
}
