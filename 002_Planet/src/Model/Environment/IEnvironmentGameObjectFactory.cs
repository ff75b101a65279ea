/*
 * Supplies cloud and star game objects. Each cloud is shaped by size, density, an atlas and a
 * volumetric flag.
 */
using Planet.Model.Atlas;
using Planet.View.Environment;

namespace Planet.Model.Environment
{
	public interface IEnvironmentGameObjectFactory
	{
		ICloudGameObject GetCloud(
			int cloudSize,
			float density,
			IAtlas atlas,
			bool volumetric);
		IStarGameObject GetStar();
	}
}
