/*
 * Sun contract exposing a glow color, a sunrise flag, visibility, local position and a ratio, plus
 * activation, updating and a nullable fixed part of day.
 */
using Planet.Service;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
	public interface ISunController : IReleasable
    {
        Color32 GlowColor { get; }
        bool IsSunRise { get; }
        bool IsVisible { get; set; }
        Vector3 LocalPosition { get; }
        float Ratio { get; }

        void SetActive(bool state);
        void Update();
        void FixPartOfDay(pPartOfDay? partOfDay);
    }
}
