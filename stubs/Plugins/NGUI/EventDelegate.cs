// Stand-in for NGUI's EventDelegate: a callback kept in a widget's event list (onChange, onSubmit, onFinished...).
// Execute runs the list; one-shot delegates are removed after they ran.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null)
            return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (var i = 0; i < list.Count;) {
            var del = list[i];
            // A null entry is removed from the list here; NGUI's Execute skips it and leaves it in
            // place.
            if (del == null) {
                list.RemoveAt(i);
                continue;
            }
            del.Execute();
            if (i >= list.Count)
                break;
            if (list[i] != del)
                continue;
            if (del.oneShot)
                list.RemoveAt(i);
            else
                i++;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
            return null;
        foreach (var existing in list)
            if (existing != null && existing.mCallback == callback)
                return existing;
        var del = new EventDelegate(callback) {oneShot = oneShot};
        list.Add(del);
        return del;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return null;
        var del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
            return false;
        for (var i = 0; i < list.Count; i++)
            if (list[i] != null && list[i].mCallback == callback) {
                list.RemoveAt(i);
                return true;
            }
        return false;
    }
}
