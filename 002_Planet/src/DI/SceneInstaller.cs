using UnityEngine;
using Zenject;

namespace Planet.DI
{
  public class SceneInstaller : MonoInstaller<SceneInstaller>
  {
    public override void InstallBindings()
    {
      Container.Install<Zenjector.UnityInstaller>();

      Container.Install<MainInstaller>();
      Container.Install<SingleplayerInstaller>();
      Container.Install<BenchmarkInstaller>();
      Container.Install<NonLazyInstaller>();

      // Bound last as a single eagerly built instance, so it is created once the installers above
      // have registered its dependencies.
      Container.Bind<MainApplication>().ToSelf().AsSingle().NonLazy();
    }
  }
}
