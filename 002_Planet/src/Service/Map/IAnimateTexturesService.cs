/*
 * Enables or disables texture animation and switches it to a given TexturePack; releasable.
 */
using Planet.Model.Options;
using Zenjector.Interface;

namespace Planet.Service.Map
{
	public interface IAnimateTexturesService : IReleasable
	{
		void Disable();
		void Enable();
		void UpdateSkin(TexturePack texturePack);
	}
}
