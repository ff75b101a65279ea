// Stand-in for NGUI's UIWidgetContainer: the base of layout components (grids, tables) that hold widgets.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
