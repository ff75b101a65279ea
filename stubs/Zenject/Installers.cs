// Stand-in for the Zenject DI container: installers, which register bindings on a container.
namespace Zenject
{
	public abstract class InstallerBase
	{
		protected internal DiContainer Container { get; internal set; }

		public abstract void InstallBindings();
	}

	public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
	{
	}

	/// <summary>
	/// A scene-level installer. Here a plain object, handed to a SceneContext.
	/// </summary>
	public abstract class MonoInstaller<TDerived> : InstallerBase where TDerived : MonoInstaller<TDerived>
	{
	}
}
