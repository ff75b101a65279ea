// Stand-in for the Zenject DI container: the scene's root context the host starts.
using System.Collections.Generic;

namespace Zenject
{
	/// <summary>
	/// Run installs every installer given into one container, in order, then builds each binding
	/// marked NonLazy.
	/// </summary>
	public class SceneContext
	{
		public SceneContext()
		{
			Container = new DiContainer();
			Installers = new List<InstallerBase>();
		}

		public DiContainer Container { get; private set; }

		public List<InstallerBase> Installers { get; private set; }

		public void Run()
		{
			foreach (var installer in Installers) {
				Container.Install(installer);
			}
			Container.ResolveNonLazy();
		}
	}
}
