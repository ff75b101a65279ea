/*
 * Contract for a falling-block entity whose source ItemKey and tick count are both supplied
 * together through Initialize.
 */
using Planet.Controller.Environment;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity
{
    public interface ISingleplayerFallingBlock : ISingleplayerEntity
    {
        ItemKey Source { get; }
        int Ticks { get; }
        void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType,
            IEnvironmentController environmentController, ItemKey itemKey, int ticks);
    }
}
