// Stand-in for NGUI's UIEventListener: a component that passes the UI events its object receives (OnClick,
// OnPress, OnDrag...; delivered by UICamera.Notify) on to the delegates set on it.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void BoolDelegate(GameObject go, bool state);

    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;

    // Drops every delegate set on the listener.
    public void Clear()
    {
        onClick = null;
        onDoubleClick = null;
        onPress = null;
        onSelect = null;
        onDrag = null;
    }

    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    private void OnClick() => onClick?.Invoke(gameObject);

    private void OnDoubleClick() => onDoubleClick?.Invoke(gameObject);

    private void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);

    private void OnSelect(bool selected) => onSelect?.Invoke(gameObject, selected);

    private void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
}
