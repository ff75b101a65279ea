/*
 * Hands out chunklet game objects from a pool. Each object is initialised with its chunklet and a
 * position label that has the coordinate offset removed. Subscribing to the object's Dispose event
 * returns it to the pool when it is disposed, which ties pool reuse to object lifetime.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Pool;
using Planet.View.Map;
using Zenjector.Interface;
using Zenject;

namespace Planet.Model.Map
{
	public class ChunkletGameObjectFactory : IChunkletGameObjectFactory, IReleasable
	{
		private readonly GameObjectPool<IChunkletGameObject> _chunkletPool;
		private readonly ICoordinatesOffsetService _coordinatesOffsetService;

		public ChunkletGameObjectFactory([NotNull] Zenject.DiContainer kernel, [NotNull] IOptions options, [NotNull] IToolsService toolsService)
		{
			// Look radius r covers 2r+1 chunklets per axis; r = 2 gives 5, and 5 cubed is 125 pool
			// entries.
			var chunkletRadius = options.ChunkletLookRadius*2 + 1;
			var poolSize = chunkletRadius*chunkletRadius*chunkletRadius;

			_chunkletPool = new GameObjectPool<IChunkletGameObject>(kernel, 0, (uint) poolSize);
			_coordinatesOffsetService = toolsService.CoordinatesOffsetService;
		}

		public IChunkletGameObject CreateChunkletGameObject(IChunklet chunklet)
		{
			bool isNew;
			var chunkletGameObject = _chunkletPool.Get(out isNew);

			var realPos = _coordinatesOffsetService.RemoveOffset(chunklet.Position);
			var pos = $"({realPos.X}, {realPos.Y}, {realPos.Z})";
			chunkletGameObject.Init(chunklet, pos);
			chunkletGameObject.Dispose += ChunkletGameObjectOnDispose;
			return chunkletGameObject;
		}

		public void Resize(int radius)
		{
			// Capacity is the cube of the argument as given, e.g. 5 gives 125.
			_chunkletPool.Resize((uint)(radius * radius * radius));
		}

		public IList<IReleasable> Release()
		{
			// Passes the pool on to the caller for release.
			return new List<IReleasable>() {_chunkletPool};
		}

		#region Handlers

		private void ChunkletGameObjectOnDispose(IChunkletGameObject chunkletGameObject)
		{
			// Unsubscribing before the object returns to the pool prevents a duplicate handler
			// when CreateChunkletGameObject reissues it.
			chunkletGameObject.Dispose -= ChunkletGameObjectOnDispose;
			_chunkletPool.Put(chunkletGameObject);
		}

		#endregion
	}
}
