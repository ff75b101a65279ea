/*
 * Drops an item whose damage value is the low two bits of the block's metadata, so metadata 6
 * gives 2.
 */
#region

using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

#endregion

namespace Planet.Model.Singleplayer.Map
{
  public class LogBlockDecorator : BlockDecorator
  {
    public override byte DamageDropped(byte blockMetaData)
    {
      return (byte)(blockMetaData & (3)); // metadata & 0b0011
    }
  }
}
