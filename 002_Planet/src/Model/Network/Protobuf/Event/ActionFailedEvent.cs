/*
 * Wraps the action-failed payload of an incoming pMessage and passes three things to the
 * event-processing service: the failed action's type, its error code and a fixed true flag.
 */
using System;
using Planet.Enums;
using Planet.Service.Network;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.Network.Protobuf.Event
{
    public class ActionFailedEvent : ProtoEvent
    {
        private readonly pActionFailedEvent _event;

        protected override pMessage.Type EventType => pMessage.Type.ACTION_FAILED_EVENT;
        public override bool Logging => true;

        public ActionFailedEvent(pMessage message) : base(message)
        {
            // _event is assigned only when the message carries the action-failed payload;
            // otherwise it stays null.
            if (message.action_failed_event != null)
                _event = message.action_failed_event;
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // action_type is cast to pMessage.Type, so the service gets the same enum that tags
            // incoming messages.
            processEventService.ProcessActionFailedEvent((pMessage.Type)_event.action_type, _event.error_code, true);
        }

        public override string ToString()
        {
            // Enum.Parse turns action_type's string form back into pMessage.Type, so the text
            // shows the member name and not a bare number.
            return $"{EventType}: [error_code:{_event.error_code}, action_type:{(pMessage.Type)Enum.Parse(typeof(pMessage.Type), _event.action_type.ToString())}]";
        }
    }
}
