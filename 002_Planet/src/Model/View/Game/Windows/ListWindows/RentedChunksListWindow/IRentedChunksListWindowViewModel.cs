/*
 * Rented chunk list model that reports a total daily rent price, accepts a reference point and
 * refreshes its item list.
 */
using Planet.Model.RentChunk;
using Planet.Tools.Map;

namespace Planet.Model.View.Game.Windows.ListWindows.RentedChunksListWindow
{
    public interface IRentedChunksListWindowViewModel : IListWindowViewModel
    {
        long TotalDailyRentPrice { get; }

        void SetReferencePoint(Vector2i referencePoint);
        void UpdateItemList();
    }
}
