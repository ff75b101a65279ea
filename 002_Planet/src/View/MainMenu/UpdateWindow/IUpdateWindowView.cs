using Planet.View.Shared.Windows.ThreeButtonDialogWindow;

namespace Planet.View.MainMenu.UpdateWindow
{
    /// <summary>
    /// Интерфейс для окна обновления.
    /// </summary>
    /// <seealso cref="Planet.View.Shared.Windows.ThreeButtonDialogWindow.IThreeButtonsDialogWindowView" />
    internal interface IUpdateWindowView : IThreeButtonsDialogWindowView
    {
        /// <summary>
        /// Получить значение скроллбара.
        /// </summary>
        int ScrollBarValue { get; }
    }
}
