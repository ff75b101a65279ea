/*
 * Extends IProcessActionService with a Sent event that carries a ProtoAction.
 */
using System;
using Planet.Service.Network;
using Zenjector.Interface;

namespace Planet.Service.Tutorial
{
    public interface ILocalProcessActionService : IProcessActionService, IReleasable
    {
        event Action<ProtoAction> Sent;
    }
}
