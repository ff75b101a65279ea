/*
 * Abstract base for entities on a map, passing the map to Entity.
 */
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public abstract class MapEntity : Entity, IMapEntity
    {
        protected MapEntity(IMap map) : base(map)
        {
        }
    }
}
