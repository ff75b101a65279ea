// Stand-in for NGUI's UICenterOnChild: keeps the child of a scroll view's content that lies nearest the clip
// region's centre centred, when enabled and whenever a drag of the view ends, and reports it through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    private UIScrollView mScrollView;
    private GameObject mCenteredObject;

    public GameObject centeredObject => mCenteredObject;

    private void OnEnable()
    {
        if (mScrollView == null) {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView != null)
                mScrollView.onDragFinished += Recenter;
        }
        Recenter();
    }

    public void Recenter()
    {
        if (mScrollView == null || transform.childCount == 0)
            return;
        var panel = mScrollView.panel;
        var corners = panel.worldCorners;
        var center = (corners[0] + corners[2]) * 0.5f;
        Transform closest = null;
        var best = float.MaxValue;
        for (var i = 0; i < transform.childCount; i++) {
            var t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy)
                continue;
            var d = (t.position - center).sqrMagnitude;
            if (d < best) {
                best = d;
                closest = t;
            }
        }
        if (closest != null)
            CenterOn(closest, center);
    }

    private void CenterOn(Transform target, Vector3 panelCenter)
    {
        var panelTrans = mScrollView.panel.cachedTransform;
        var offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
        if (!mScrollView.canMoveHorizontally)
            offset.x = 0f;
        if (!mScrollView.canMoveVertically)
            offset.y = 0f;
        offset.z = 0f;
        // The view jumps at once; NGUI's UICenterOnChild springs it there over time.
        mScrollView.MoveRelative(-offset);
        mCenteredObject = target.gameObject;
        onCenter?.Invoke(mCenteredObject);
    }
}
