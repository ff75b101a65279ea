using UnityEngine;
using Zenject;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Zenjector.Module
{
	/// <summary>
	/// Supplies the scene object at the target's [Specify] path, creating it (under the object at
	/// the path's parent part, if there is one) when CreateIfMissing is set.
	/// </summary>
	public class SpecifyGameObjectProvider : ICustomProvider<TestableGameObject>
	{
		public TestableGameObject CreateInstance(InjectContext context)
		{
			// Index 0 relies on the binding condition requiring Specify on the target.
			var specify = (Specify) context.Info.GetCustomAttributes(typeof(Specify), false)[0];
			var obj = GameObject.Find(specify.Path);
			if (obj == null) {
				if (!specify.CreateIfMissing) {
					Debug.LogError(string.Format("Scene object {0} wasn't found for {1}", specify.Path, context.ObjectType));
					return null;
				}
				var slash = specify.Path.LastIndexOf('/');
				obj = new GameObject(specify.Path.Substring(slash + 1));
				var parent = slash < 0 ? null : GameObject.Find(specify.Path.Substring(0, slash));
				if (parent != null) {
					obj.transform.SetParent(parent.transform, false);
				}
			}
			return new UnityGameObject(obj);
		}
	}
}
