/*
 * Inventory tile entity that dispenses from a block position toward an integer block direction.
 */
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ISingleplayerDispenserTileEntity : ISingleplayerTileEntityInventory
    {
        void Dispense(Vector3 blockPosition, Vector3i blockDirection);
    }
}
