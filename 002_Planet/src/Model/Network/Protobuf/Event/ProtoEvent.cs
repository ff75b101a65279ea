/*
 * Base of every server event wrapper. It checks that an incoming message has the type the subclass
 * expects, keeps it in Message, and exposes scheduling hints (priority, immediacy, logging, task
 * type) with defaults that subclasses override. ProcessEvent is the single dispatch point where
 * each subclass calls its own handler on the process-event service.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using Planet.Enums.Thread;
    using Planet.Model.Network.Protobuf.Exception;
    using Planet.Service.Network;

    using protocol;

    public abstract class ProtoEvent
    {
        protected abstract pMessage.Type EventType { get; }
        public pMessage Message { get; private set; }

        public abstract void ProcessEvent(IProcessEventService processEventService);

        public virtual Priority EventPriority
        {
            get
            {
                return Priority.MainThread;
            }
        }

        public virtual bool Immediate
        {
            get
            {
                return false;
            }
        }

        public virtual bool Logging
        {
            get
            {
                return false;
            }
        }

        public virtual TaskType TaskType
        {
            get
            {
                return TaskType.Default;
            }
        }

        protected ProtoEvent(pMessage message)
        {
            // EventType is read here in the base constructor, before any derived field is set;
            // every override shown returns a constant, which this check relies on.
            if (message.type != this.EventType)
            {
                // A mismatch, such as a PING_EVENT message given to a chat wrapper, throws
                // IllegalActionException, and Message is never assigned.
                throw new IllegalActionException(string.Format("set message {0} is not {1} type", message.type, this.EventType));
            }
            this.Message = message;
        }

        /// <summary>
        /// Used by wrappers built from a bare payload; it skips the type check and leaves Message
        /// null.
        /// </summary>
        protected ProtoEvent()
        {
        }

        public override string ToString()
        {
            // The default log text is just the enum name of the expected type.
            return EventType.ToString();
        }
    }
}
