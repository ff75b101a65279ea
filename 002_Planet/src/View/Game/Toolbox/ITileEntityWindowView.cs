/*
 * Toolbox window bound to a tile entity. It is initialized with a maximum inventory size, updated
 * from a protocol pBlockEntity and can be reset. It raises a slot click event and an Updated
 * event.
 */
using System;
using Planet.Model.Entity.TileEntity;
using protocol;

namespace Planet.View.Game.Toolbox
{
   public interface ITileEntityWindowView : IPaletteToolboxWindowViewBase
   {
      event Action<ITileEntity, Int32, Int32, Boolean, Int32> TileEntitySlotClicked;
      event Action Updated;

      ITileEntity TileEntity { get; }
      void Initialize(Int32 maxInventorySize);
      void Reset();
      void Update(pBlockEntity blockEntity);
   }
}
