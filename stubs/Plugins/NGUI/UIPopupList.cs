// Stand-in for NGUI's UIPopupList: a drop-down list. The game builds its own drop-downs and takes only the
// choice of where the list opens from it.
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    public enum Position
    {
        Auto,
        Above,
        Below
    }
}
