/*
 * Hands Unity's destruction of the GameObject on to its UnityGameObject wrapper.
 */
using UnityEngine;
using Zenjector.Impl;

public class UnityGameObjectBridge : MonoBehaviour
{
	public UnityGameObject wrapping;

	public void OnDestroy()
	{
		wrapping.Destroy();
	}
}
