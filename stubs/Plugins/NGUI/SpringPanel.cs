// Stand-in for NGUI's SpringPanel: slides a scroll view's panel towards a target position over the frames,
// faster the higher the strength, keeping the clip region in place; onFinished runs when it arrives.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    private UIPanel mPanel;
    private UIScrollView mDrag;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        var sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    private void Awake()
    {
        mPanel = GetComponent<UIPanel>();
        mDrag = GetComponent<UIScrollView>();
    }

    private void Update()
    {
        var trans = transform;
        var before = trans.localPosition;
        var factor = 1f - (float) System.Math.Exp(-strength * Time.deltaTime);
        var after = Vector3.Lerp(before, target, factor);
        var done = (target - after).sqrMagnitude < 0.01f;
        if (done)
            after = target;
        trans.localPosition = after;
        var offset = after - before;
        var co = mPanel.clipOffset;
        co.x -= offset.x;
        co.y -= offset.y;
        mPanel.clipOffset = co;
        if (mDrag != null)
            mDrag.UpdateScrollbars(false);
        if (done) {
            enabled = false;
            onFinished?.Invoke();
        }
    }
}
