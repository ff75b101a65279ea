using System;

namespace Zenjector.Impl
{
	/// <summary>
	/// Marks a member or parameter filled from the scene: the object or component at Path (a
	/// child path for a component's members, a scene path for a TestableGameObject parameter).
	/// CreateIfMissing creates what isn't there.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
	public class Specify : Attribute
	{
		public Specify()
		{
		}

		public Specify(string path)
		{
			Path = path;
		}

		public bool CreateIfMissing { get; set; }

		public string Path { get; set; }

		public override string ToString()
		{
			return String.Format("Specify Attribute: {0}; CreateIfMissing: {1}", Path, CreateIfMissing);
		}
	}
}
