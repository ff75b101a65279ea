/*
 * Splash entity view pool that adds only an intersection-check event to the map entity pool base.
 */
using System;
using Planet.View.Entity;
using UnityEngine;

namespace Planet.Service.EntityPool
{
	public interface ISplashEntityPool : IMapEntityPoolBase<ISplashEntityView>
	{
		event Action<long, long, Ray, float> CheckIntersection;
	}
}
