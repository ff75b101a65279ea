/*
 * Supplies injected values for members marked with Resource by loading them through an
 * IResourceLoader. PrefabProvider instantiates TestableGameObject prefabs and ResourceProvider
 * loads plain Unity assets. Both turn a path ending in a slash into a full path by appending the
 * requested type's name.
 */
using System;
using Zenject;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Zenjector.Module
{
	public class PrefabProvider<T> : ICustomProvider<T> where T : TestableGameObject
	{
		public PrefabProvider(IResourceLoader loader)
		{
			_loader = loader;
		}

		public T CreateInstance(InjectContext context)
		{
			// Takes the first Resource on the target itself and throws if there is none; the
			// installer routes here only when the target has one.
			var r = (Resource)context.Info.GetCustomAttributes(typeof(Resource), false)[0];
			var path = r.Path;
			if (path.EndsWith("/"))
			{
				var typeName = GetNameWithoutGenericArity(context.ObjectType);
				// Example: path UI/ with type MenuView`1 gives MenuView, so the path becomes
				// UI/Menu.
				path += typeName.EndsWith("View") ? typeName.Substring(0, typeName.Length - 4) : typeName;
			}
			// The as cast yields null if the loader returns something other than T.
			return _loader.instantiate(path, r.Name, r.ScenePath, r.DontCreateDuplicates) as T;
		}

		public static string GetNameWithoutGenericArity(Type t)
		{
			var name = t.Name;
			var index = name.IndexOf('`');
			return index == -1? name: name.Substring(0, index);
		}

		private readonly IResourceLoader _loader;
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
	public class Resource : Attribute
	{
		public Resource(String path)
		{
			Path = path;
		}

		public bool DontCreateDuplicates { get; set; }
		public String Name { get; set; }
		public String Path { get; private set; }
		public String ScenePath { get; set; }

		public override String ToString()
		{
			return String.Format("Resource Attribute: {0}/{1}; ScenePath: {2}; DontCreateDuplicates: {3}", Path, Name, ScenePath, DontCreateDuplicates);
		}
	}

	public class ResourceProvider<T> : ICustomProvider<T> where T: UnityEngine.Object
	{
		private readonly IResourceLoader _loader;

		public ResourceProvider(IResourceLoader loader)
		{
			_loader = loader;
		}

		public T CreateInstance(InjectContext context)
		{
			var resource = GetContextAttribute <Resource>(context);
			if (resource == null)
			{
				throw new ArgumentException("Injected resources must have Resource attributes");
			}
			var path = resource.Path;
			if (path.EndsWith("/"))
			{
				// Unlike in PrefabProvider, the generic arity suffix is kept here, so a generic
				// type name still ends with its backtick and count.
				var typeName = context.ObjectType.Name;
				path += typeName.EndsWith("View") ? typeName.Substring(0, typeName.Length - 4) : typeName;
			}
			if (typeof(T) == typeof(UnityEngine.AudioClip))
			{
				return _loader.loadClip(path) as T;
			}
			return _loader.loadResource<T>(path);
		}

		/// <summary>
		/// Searches the target first, then each parent context in turn, and returns the nearest
		/// Resource found or null.
		/// </summary>
		public static TContract GetContextAttribute<TContract>(InjectContext context) where TContract : Attribute
		{
			if (context.Info != null && context.Info.IsDefined(typeof(TContract), false))
			{
				return (TContract)context.Info.GetCustomAttributes(typeof(TContract), false)[0];
			}
			if (context.ParentContext != null)
			{
				return GetContextAttribute<TContract>(context.ParentContext);
			}

			return null;
		}
	}
}
