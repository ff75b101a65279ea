/*
 * Cloud layer contract: a tint color, building with a fancy-graphics flag, activation and
 * updating.
 */
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
    public interface ICloudsController : IReleasable
	{
		Color Color { get; set; }
		
		void BuildClouds(bool fancyGraphics);
		void SetActive(bool state);
		void Update();
	}
}
