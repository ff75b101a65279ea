// Stand-in for NGUI's UIFont: a bitmap font asset that labels can be given (UILabel.ambigiousFont). It draws nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
