/*
 * Looks up a component by generic type T, with no constraint on T.
 */
namespace Planet.Service.Singleplayer.Components
{
    public interface ICompositor
    {
        T GetComponent<T>();
    }
}
