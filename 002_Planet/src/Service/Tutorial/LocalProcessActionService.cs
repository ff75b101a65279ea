/*
 * Sends actions to local subscribers instead of a connection: each action passed to Send is logged
 * and raised through the Sent event, and starting or closing a session does nothing.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Model.Network.Protobuf.Action;
using Planet.Service.Configuration;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Tools;
using ProtoBuf.Meta;

namespace Planet.Service.Tutorial
{
    public class LocalProcessActionService : ProcessActionService, ILocalProcessActionService
    {
        /// <summary>
        /// The base constructor takes the connection manager before the configuration service, so
        /// the order of the last two arguments is swapped here.
        /// </summary>
        public LocalProcessActionService(IProcessEventService processEventService, IThreadController threadController,
            IToolsService toolsService, IConfigurationService configurationService, IConnectionManager connectionManager) :
            base(processEventService, threadController, toolsService, connectionManager, configurationService)
        {
            SLogger.Log(SLogger.LogComponents.Network, () => "Constructor - " + GetType() + ": " + GetHashCode());
        }

        /// <summary>
        /// Raised once for each action passed to Send, with that same ProtoAction instance.
        /// </summary>
        public event Action<ProtoAction> Sent;

        public override void CloseSession()
        {
        }

        public override void StartSession()
        {
            SLogger.Log(SLogger.LogComponents.Network, () => "LocalProcessActionService - no actions in StartSession");
        }

        public IList<Zenjector.Interface.IReleasable> Release()
        {
            return null;
        }

        /// <summary>
        /// Always hands the LeaveMapAction straight to Send, whatever state the app is in.
        /// </summary>
        public override void LeaveMapActionIgnoringAppState()
        {
            Send(new LeaveMapAction());
        }

        /// <summary>
        /// Does not call base.Send. The method group is passed to the logger, so the action's text
        /// is built only if the logger calls the delegate.
        /// </summary>
        protected override void Send(ProtoAction protoAction)
        {
            SLogger.Log(SLogger.LogComponents.Actions, protoAction.ToString);
            OnSent(protoAction);
        }

        protected virtual void OnSent(ProtoAction protoAction)
        {
            // With no subscribers, the null-conditional call makes this do nothing.
            Sent?.Invoke(protoAction);
        }
    }
}
