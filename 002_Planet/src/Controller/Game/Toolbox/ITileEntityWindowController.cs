/*
 * Toolbox window contract for a tile entity. Closed reports a Vector2i and Vector3i pair, and slot
 * clicks report that pair with an ItemStack and int, bool and int values. Update takes an optional
 * pBlockEntity that defaults to null.
 */
using System;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Model.Map.Item;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox
{
    public interface ITileEntityWindowController : IToolboxWindowController
    {
        event Action<Vector2i, Vector3i> Closed;
        event Action<Vector2i, Vector3i, ItemStack, int, bool, int> TileEntitySlotClicked;

        void Show();
        void Update(protocol.pBlockEntity blockEntity = null);
    }
}
