using Zenject;

namespace Planet.DI
{
	public partial class MainInstaller : Installer<MainInstaller>
	{
	}
}
