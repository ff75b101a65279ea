/*
 * Declares a single ActivatePortal command and a MapRegionsEvent that delivers lists of protocol
 * pMapRegion records.
 */
using protocol;
using System;
using System.Collections.Generic;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Survival
{
    [Wrappable]
    public interface IPortalActivationService : IReleasable
    {
        event Action<List<pMapRegion>> MapRegionsEvent;

        void ActivatePortal();
    }
}
