using UnityEngine;
using Zenjector.Interface;

namespace Zenjector.Impl
{
	/// <summary>
	/// Loads from the engine's Resources.
	/// </summary>
	public class UnityResourceLoader : IResourceLoader
	{
		/// <summary>
		/// Without a scene path, or when it isn't found (only logged), the object is made at the
		/// scene root. With dontCreateDuplicates, an object already bearing the name is wrapped and
		/// returned instead of a new one.
		/// </summary>
		public TestableGameObject instantiate(string path, string name, string scenePath, bool dontCreateDuplicates)
		{
			Transform parent = null;
			if (!string.IsNullOrEmpty(scenePath)) {
				var sceneObject = GameObject.Find(scenePath);
				if (sceneObject == null) {
					Debug.LogError(string.Format("Scene path {0} for {1} wasn't found", scenePath, path));
				} else {
					parent = sceneObject.transform;
				}
			}
			var prefab = Resources.Load<GameObject>(path);
			if (prefab == null) {
				Debug.LogError("Prefab wasn't found: " + path);
				return null;
			}
			var objectName = name ?? prefab.name;
			if (dontCreateDuplicates) {
				// Under a parent, only that parent's children are searched by name; without one,
				// GameObject.Find searches the scene and sees active objects only.
				var existing = parent == null ? GameObject.Find(objectName) : FindChild(parent, objectName);
				if (existing != null) {
					return new UnityGameObject(existing);
				}
			}
			var obj = parent == null ? Object.Instantiate(prefab) : Object.Instantiate(prefab, parent);
			if (name != null) {
				obj.name = name;
			}
			return new UnityGameObject(obj);
		}

		public AudioClip loadClip(string path)
		{
			return loadResource<AudioClip>(path);
		}

		public T loadResource<T>(string path) where T : Object
		{
			var resource = Resources.Load<T>(path);
			if (resource == null) {
				Debug.LogError(string.Format("Resource {0} of type {1} wasn't found", path, typeof(T).Name));
			}
			return resource;
		}

		public string LoadTextAsset(string path)
		{
			var textAsset = loadResource<TextAsset>(path);
			return textAsset == null ? null : textAsset.text;
		}

		private static GameObject FindChild(Transform parent, string name)
		{
			var child = parent.Find(name);
			return child == null ? null : child.gameObject;
		}
	}
}
