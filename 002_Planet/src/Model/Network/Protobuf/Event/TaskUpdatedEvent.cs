/*
 * Forwards the task from a TASK_UPDATED_EVENT to the event service. The constructor keeps the
 * task_updated_event sub-message only when it is present. Otherwise _event stays null and
 * ProcessEvent throws when it reads task.
 */
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  public class TaskUpdatedEvent : ProtoEvent
  {
    private readonly protocol.pTaskUpdatedEvent _event;

    public TaskUpdatedEvent(protocol.pMessage message) : base(message)
    {
      protocol.pTaskUpdatedEvent pTaskUpdatedEvent = message.task_updated_event;
      if (pTaskUpdatedEvent != null)
        _event = pTaskUpdatedEvent;
    }

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.TASK_UPDATED_EVENT; }
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessTaskUpdatedEvent(_event.task);
    }
  }
}
