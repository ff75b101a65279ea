using Planet.Enums;
using Planet.Enums.View;
using System;
using Zenjector.Impl;

namespace Planet.View.Shared.Options
{
    /// <summary>
    /// Options window. Sliders report an int index for named values or a float for plain values.
    /// </summary>
    public interface IOptionsView : IInteractableView
    {
        event Action<OptionsItemType> ClickableOptionsItemClicked;
        event Action<OptionsItemType, int> NamedValuesSliderOptionsItemChanged;
        event Action<OptionsItemType, float> SliderOptionsItemChanged;

        /// <summary>
        /// Скрывает кнопки группу кнопок выбора типов опций.
        /// </summary>
        void HideGroupButtons();

        /// <summary>
        /// Подсвечивается элемент.
        /// </summary>
        /// <param name="itemType">Протокол опции.</param>
        void HighlightItem(OptionsItemType itemType);

        /// <summary>
        /// Отображает опции в окне полученно типа. 
        /// </summary>
        /// <param name="type">Тип опций для отображения.</param>
        void Initialize(OptionsItemType type = OptionsItemType.All);

        /// <summary>
        /// Выделяет кнопку выбранного типа опций.
        /// </summary>
        void SelectGroup(OptionsGroupType groupType);

        /// <summary>
        /// Включает/Выклюает пункт аренды чанка
        /// </summary>
        /// <param name="enable">Бывает true или false</param>
        void SetChunkRentGroupState(bool enable);

        /// <summary>
        /// Внутриигровое состояние.
        /// </summary>
        /// <param name="inGame">Состояние внутриигрового нахождения</param>
        void SetInGameState(bool inGame);

        /// <summary>
        /// Управление состоянием опции. Включение или выключение 
        /// </summary>
        void SetOptionsItemState(OptionsItemType optionsItemType, bool state);

        /// <summary>
        /// Takes a GlobalGameType for the modes the options apply to.
        /// </summary>
        void SetOptionsSupport(GlobalGameType supportedModes);

        /// <summary>
        /// Отображает кнопки переключения между группами опции.
        /// </summary>
        void ShowGroupButtons();
    }
}
