/*
 * Adds to the generic entity pool a method for applying MapEntityUpdatedEvent messages. The
 * droppable, map and splash pools extend it; the enemy pool extends the generic pool directly.
 */
using Planet.Model.Network.Protobuf.Event;
using Planet.View.Entity;

namespace Planet.Service.EntityPool
{
	public interface IMapEntityPoolBase<T> : IEntityPoolBase<T> where T : class, IMapEntityView
	{
		void ProcessMapEntityUpdatedEvent(MapEntityUpdatedEvent @event);
	}
}
