/*
 * Accepts entity moves, each reporting a bool result, and supplies next map positions through a
 * ref argument.
 */
using Planet.Model.Common;
using Planet.Model.Network.Multiplayer;
using UnityEngine;

namespace Planet.View.Entity.Interpolation
{
    public interface IEntityMovementInterpolator
    {
        bool AddMove(EntityMove move);

        bool TryGetNextPosition(ref MapPosition nextMapPosition);

        void Initialize(Vector3 worldPosition, Vector3 rotation);
    }
}
