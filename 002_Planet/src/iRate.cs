/*
 * Stub rating component: the getter always reports not rated, setting the value has no effect, and
 * Request does nothing.
 */
using UnityEngine;

public class iRate : MonoBehaviour
{
    public static bool RatedThisVersion
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public static void Request()
    {
    }
}
