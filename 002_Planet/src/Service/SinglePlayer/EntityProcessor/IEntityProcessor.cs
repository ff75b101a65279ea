/*
 * Declares a releasable step applied to one entity that returns a bool result.
 */
using Planet.Model.Singleplayer.Entity;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.EntityProcessor
{
    public interface IEntityProcessor: IReleasable
    {
        bool Apply(ISingleplayerEntity entity);
    }
}
