
/*
 * Declares an empty base type implementing ICollisionEntityServiceBase.
 */
namespace Planet.Service.Collision
{
    public class CollisionEntityServiceBase : ICollisionEntityServiceBase
    {
    }
}
