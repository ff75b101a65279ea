/*
 * Moon contract: a visibility flag, activation, an update call and a nullable fixed part of day.
 */
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
	public interface IMoonController: IReleasable
    {
        bool IsVisible { get; set; }

        void SetActive(bool state);
        void Update();
        void FixPartOfDay(pPartOfDay? partOfDay);
    }
}
