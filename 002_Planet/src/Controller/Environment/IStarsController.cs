/*
 * Stars contract: separate activation and visibility switches, an update call, and a nullable
 * fixed part of day.
 */
using Planet.Service;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
	public interface IStarsController: IReleasable
    {
        void SetActive(bool state);
		void SetVisible(bool value);
        void Update();
        void FixPartOfDay(pPartOfDay? partOfDay);
    }
}
