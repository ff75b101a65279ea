// Stand-in for NGUI's UIDragScrollView: passes drags on its object to a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void OnPress(bool pressed)
    {
        if (scrollView != null && enabled)
            scrollView.Press(pressed);
    }

    private void OnDrag(Vector2 delta)
    {
        if (scrollView != null && enabled)
            scrollView.Drag(delta);
    }
}
