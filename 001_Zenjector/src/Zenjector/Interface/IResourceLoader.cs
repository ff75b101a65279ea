using UnityEngine;

namespace Zenjector.Interface
{
	public interface IResourceLoader
	{
		/// <summary>
		/// Instantiates the prefab at path, named name when given, under the scene object at
		/// scenePath when given. With dontCreateDuplicates an object of that name already there
		/// is returned instead of a new one.
		/// </summary>
		TestableGameObject instantiate(string path, string name, string scenePath, bool dontCreateDuplicates);

		AudioClip loadClip(string path);

		T loadResource<T>(string path) where T : Object;

		/// <summary>
		/// The text of the text asset at path.
		/// </summary>
		string LoadTextAsset(string path);
	}
}
