/*
 * Registers Zenjector's Unity-backed services, factories and providers in a Zenject container.
 * Injection targets of TestableGameObject or of an asset type that carry Specify or Resource are
 * filled by the matching custom provider, which produces the value anew for each injection.
 */
using UnityEngine;
using ModestTree;
using Zenject;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Zenjector
{
	public class UnityInstaller : Installer<UnityInstaller>
	{
		public override void InstallBindings()
		{
			// Built once the installers have run, so the static lookups of Zenjector reach this container.
			Container.Bind<Zenjector>().ToSelf().AsSingle().NonLazy();
			Container.Bind<TestableGameObject>().To<UnityGameObject>().AsCached();
			Container.Bind<IResourceLoader>().To<UnityResourceLoader>().AsSingle();

			// A single service keeps the Scripts object to one bridge, since each construction
			// adds another.
			Container.Bind<IUnityEventService>().To<UnityEventService>().AsSingle();
			// Transient, so each owner gets its own service and its own bridge component.
			Container.Bind<ITestableGameObjectEventService>().To<TestableGameObjectEventService>().AsTransient();

			Container.Bind(typeof(IGenericFactory<>)).To(typeof(GenericFactory<>)).AsTransient();
			Container.Bind(typeof(ILazySpecify<>)).To(typeof(LazySpecify<>)).AsTransient();

			// Open generic bindings give one shared provider per closed type, such as one
			// PrefabProvider<TestableGameObject>.
			Container.Bind(typeof(PrefabProvider<>)).ToSelf().AsSingle();
			Container.Bind(typeof(SpecifyGameObjectProvider)).ToSelf().AsTransient();
			Container.Bind<ITransform>().To<UnityTransform>().AsTransient();

			Container.Bind<TestableGameObject>().ToProvider<TestableGameObject, SpecifyGameObjectProvider>().AsTransient().WhenTargetHas(typeof(Specify));
			Container.Bind<TestableGameObject>().ToProvider<TestableGameObject, PrefabProvider<TestableGameObject>>().AsTransient().WhenTargetHas(typeof(Resource));
			Container.Bind(typeof(ResourceProvider<>)).ToSelf().AsSingle();

			// For AudioClip, ResourceProvider uses the loader's clip method; the other asset types
			// use its generic load.
			Container.Bind<AudioClip>().ToProvider<AudioClip, ResourceProvider<AudioClip>>().AsTransient().WhenTargetHas(typeof(Resource));
			Container.Bind<Material>().ToProvider<Material, ResourceProvider<Material>>().AsTransient().WhenTargetHas(typeof(Resource));
			Container.Bind<TextAsset>().ToProvider<TextAsset, ResourceProvider<TextAsset>>().AsTransient().WhenTargetHas(typeof(Resource));
			Container.Bind<Font>().ToProvider<Font, ResourceProvider<Font>>().AsTransient().WhenTargetHas(typeof(Resource));
		}
	}
}
