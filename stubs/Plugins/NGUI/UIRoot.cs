// Stand-in for NGUI's UIRoot: the top object of the UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
