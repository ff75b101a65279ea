using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    /// <summary>
    /// Adds an Initialize overload that takes a sprite name instead of a label color.
    /// </summary>
    public interface IIconDropDownItem<T> : IColorDropDownItem<T>
    {
        /// <summary>
        /// Инициализация компонента.
        /// </summary>
        /// <param name="parent">Родительский объект</param>
        /// <param name="model">Модель для выпадающего списка.</param>
        /// <param name="name">Название пункта выпадающего списка.</param>
        /// <param name="spriteName"> Название спрайта(на нём будет написано название пункта выпадающего списка).</param>
        void Initialize(ITransform parent, T model, string name, string spriteName);
    }
}
