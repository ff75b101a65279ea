/*
 * Zenject installer whose InstallBindings adds no bindings, leaving the container unchanged.
 */
using Zenject;

namespace Planet.DI
{
	public class BenchmarkInstaller : Installer<BenchmarkInstaller>
	{
		public override void InstallBindings()
		{
		}
	}
}
