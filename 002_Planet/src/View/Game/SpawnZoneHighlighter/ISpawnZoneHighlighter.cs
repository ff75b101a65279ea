/*
 * Contract for showing, hiding and destroying a spawn zone highlight, refreshed from an IMap by
 * UpdateAndShow.
 */
using Planet.Model.Map;

namespace Planet.View.Game.SpawnZoneHighlighter
{
   public interface ISpawnZoneHighlighter
   {
      bool IsDisplayed { get; }
      bool IsEnabled { get; set; }
      void Destroy();
      void Hide();
      void Show();
      void UpdateAndShow(IMap map);
   }
}
