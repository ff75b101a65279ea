using Planet.View.ProgressBar;

namespace Planet.View.MainMenu.Tips
{
    // Класс для отображения подсказок на главном экране. Унаследован от ISliderView,
    // поэтому он имеет полный доступ к логике
    internal interface ITipsView : ISliderView
    {
        // текст отсчета (x/y)
        void SetCountLabelText(string text);
    }
}
