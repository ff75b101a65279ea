// Stand-in for NGUI's UIDragScrollView: passes drags on its object to a scroll view, the one set or else
// the nearest in its parents.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    private UIScrollView mScrollView;

    public UIScrollView scrollView
    {
        get
        {
            if (mScrollView == null)
                mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            return mScrollView;
        }
        set { mScrollView = value; }
    }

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
