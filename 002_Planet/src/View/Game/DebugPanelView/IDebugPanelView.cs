/*
 * Debug panel view that can be anchored to a transform and refreshed with task counters.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Game.DebugPanelView
{
    public interface IDebugPanelView : IView
    {
        void SetAnchor(Transform transform);
        void Update(int tasksCount, int main, int mainMove, int highest, int high, int normal);
    }
}
