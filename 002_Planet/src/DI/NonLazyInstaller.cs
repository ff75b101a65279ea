using Planet.Service.CrashWatcher;
using Zenject;

namespace Planet.DI
{
	/// <summary>
	/// Registers what must be built when the scene starts, before MainApplication, rather than on
	/// first use.
	/// </summary>
	public class NonLazyInstaller : Installer<NonLazyInstaller>
	{
		public override void InstallBindings()
		{
			// Sets the started flag at launch, so a flag left set by the last session tells of an
			// unclean exit.
			Container.Bind<ICrashWatcherService>().To<CrashWatcherService>().AsSingle().NonLazy();
		}
	}
}
