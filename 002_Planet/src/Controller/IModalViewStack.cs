using Planet.View;

namespace Planet.Controller
{
    /// <summary>
    /// Stack of the open modal windows; pushing a window already stacked moves it to the top.
    /// </summary>
    public interface IModalViewStack : IViewStack
    {
    }
}
