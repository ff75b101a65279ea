/*
 * Manages the chunklets that make up each map chunk: their creation, rebuilding, visibility, level
 * of detail and materials. CreateChunklets builds one vertical column per chunk, subscribes to the
 * chunklet events and registers the column in a concurrent map keyed by chunk. Dirty events queue
 * build tasks on the thread controller, and each finished build is marshalled back to the main
 * thread, where the game object, mesh and materials are set. Each Update queues frustum tests for
 * every chunk and a pass that prunes the set of chunklets still waiting to be built. Initialize
 * must run before the dirty handlers fire, because it creates that set.
 */
namespace Planet.Controller.Map
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using Model.Atlas;
	using Model.Map;
	using Model.Map.Block.Builder;
	using Enums;
	using Enums.Thread;
	using Enums.View;
	using Tools;
	using Tools.Map;
	using Zenject;
	using Zenjector;
	using Zenjector.Impl;
	using UnityEngine;
	using Object = UnityEngine.Object;
	using View.Entity;
	using View.Map;

	public class ChunkletsController : TestableComponent, IChunkletsController
	{
		/// <summary>
		/// Supplies both normal per-LOD materials and grayscale materials for rented-chunk
		/// highlighting.
		/// </summary>
		private readonly IAtlasResources _atlasResources;
		private readonly IChunkletBuilder _chunkletBuilder;
		/// <summary>
		/// Scratch list reused by the pruning task in Update; it is cleared after every pass.
		/// </summary>
		private readonly List<IChunklet> _chunkletsToRemove = new List<IChunklet>();
		/// <summary>
		/// Registry of each live chunk's chunklet column; entries leave it when the chunk fires
		/// Disposed or when Destroy runs.
		/// </summary>
		private readonly ConcurrentDictionary<IChunk, IChunklet[]> _chunkletsList = new ConcurrentDictionary<IChunk, IChunklet[]>();
		private readonly IChunkletFactory _chunkletFactory;
		private readonly IChunkletGameObjectFactory _chunkletGameObjectFactory;
		private readonly IMap _map;
		private readonly IMeshDataFactory _meshDataFactory;
		/// <summary>
		/// Frustum planes of the cameras that render layer 0; rebuilt on each Update and read by
		/// the queued visibility tasks.
		/// </summary>
		private readonly List<Plane[]> _planesList = new List<Plane[]>();
		/// <summary>
		/// Chunklets whose built mesh has named blocks; read by NamedBlocksIter and emptied per
		/// chunklet in DisposeChunklet.
		/// </summary>
		private readonly HashSet<IChunklet> _chunkletWithNamedBlocks = new HashSet<IChunklet>();
		private readonly ITextMeshGameObjectFactory _textMeshGameObjectFactory;
		private readonly IThreadController _threadController;
		private bool _isChunkletInvisibleMode;
		/// <summary>
		/// Used as a concurrent set of chunklets still awaiting a build, and the byte value is
		/// ignored; it stays null until Initialize runs.
		/// </summary>
		private ConcurrentDictionary<IChunklet, byte> _markToBuildChunkletHashSet;

		private Vector3i _playerChunkletPosition;

		public ChunkletsController([Specify(Path = "Map")] TestableGameObject obj, IChunkletFactory chunkletFactory, IChunkletGameObjectFactory chunkletGameObjectFactory,
			IThreadController threadController, IMap map, IChunkletBuilder chunkletBuilder, IMeshDataFactory meshDataFactory,
			IAtlasResources atlasResources, ITextMeshGameObjectFactory textMeshGameObjectFactory) : base(obj)
		{
			_chunkletFactory = chunkletFactory;
			_chunkletGameObjectFactory = chunkletGameObjectFactory;
			_threadController = threadController;
			_map = map;
			_chunkletBuilder = chunkletBuilder;
			_meshDataFactory = meshDataFactory;
			_atlasResources = atlasResources;
			_textMeshGameObjectFactory = textMeshGameObjectFactory;
		}

		public event Action<Vector3i> ChunkletBuilt;

		public event Action<Vector3i, bool> VisibleStateChanged;

		public bool IsAllInitialChunksBuilt { get; set; }

		public void BuildChunklet(IChunklet chunklet)
		{
			_chunkletBuilder.Build(chunklet, OnChunkletBuilt, false);
		}

		public void ClearChunksToBuild()
		{
			if (_markToBuildChunkletHashSet != null)
			{
				_markToBuildChunkletHashSet.Clear();
			}
		}

		/// <summary>
		/// Creates one chunklet for each vertical slot from 0 to Map.MaxChunkletY - 1, all sharing
		/// the chunk's X and Z. If the chunk is already registered, TryAdd keeps the stored array.
		/// </summary>
		public IChunklet[] CreateChunklets(IChunk chunk)
		{
			var chunklets = new IChunklet[Map.MaxChunkletY];
			for (var i = 0; i < Map.MaxChunkletY; i++)
			{
				var chunklet = _chunkletFactory.CreateChunklet(new Vector3i(chunk.Position.X, i, chunk.Position.Z), chunk);
				chunklet.ChunkletBuild += OnBuildChunklet;
				chunklet.VisibleStateChanged += ChunkletOnVisibleStateChanged;
				chunklet.ChangeDirtyState += ChunkletOnChangeDirtyState;

				chunklets[i] = chunklet;
			}
			chunk.Disposed += OnDisposed;
			_chunkletsList.TryAdd(chunk, chunklets);
			return chunklets;
		}

		public ITextMeshGameObject CreateTextMesh(string text)
		{
			return _textMeshGameObjectFactory.CreateSignTextMesh(text);
		}

		/// <summary>
		/// Errors raised while disposing chunklets are logged, and the finally block still empties
		/// the registry and drops the queued BuildChunklet tasks.
		/// </summary>
		public void Destroy()
		{
			try
			{
				foreach (var chunklet in _chunkletsList)
				{
					for (var i = 0; i < chunklet.Value.Length; i++)
					{
						var chunklets = chunklet.Value[i];
						chunklets.ChangeDirtyState -= ChunkletOnChangeDirtyState;
						chunklets.VisibleStateChanged -= ChunkletOnVisibleStateChanged;
						DisposeChunklet(chunklets);
					}
				}
			}
			catch (Exception ex)
			{
				SLogger.LogException(ex);
			}
			finally
			{
				_chunkletsList.Clear();
				IsAllInitialChunksBuilt = false;
				_threadController.Clear(TaskType.BuildChunklet);
			}
			// The build set is cleared but kept, so it does not need a new Initialize.
			if (_markToBuildChunkletHashSet != null)
			{
				_markToBuildChunkletHashSet.Clear();
			}
		}

		/// <summary>
		/// Returns the chunklet's text meshes to the factory and stops listing it for named blocks
		/// before disposing it.
		/// </summary>
		public void DisposeChunklet(IChunklet chunklet)
		{
			_textMeshGameObjectFactory.PutAllFromChunklet(chunklet);
			_chunkletWithNamedBlocks.Remove(chunklet);
			chunklet.Dispose();
		}

		/// <param name="enable">false mean Invisible Mode</param>
		public void EnableChunkletsRenderer(bool enable)
		{
			// Stored so that chunklets built later are also hidden in OnChunkletBuilt.
			_isChunkletInvisibleMode = !enable;
			foreach (var chunklets in _chunkletsList)
			{
				for (var k = 0; k < chunklets.Value.Length; k++)
				{
					chunklets.Value[k].EnableRenderer(enable);
				}
			}
		}

		/// <summary>
		/// Finds the chunk by the XZ part of the position, then the exact chunklet within it;
		/// returns null if there is no match.
		/// </summary>
		public Mesh GetChunkletMesh(Vector3i chunkletPosition)
		{
			var position = (Vector2i)chunkletPosition;
			foreach (var chunkChunklets in _chunkletsList)
			{
				if (chunkChunklets.Key.Position == position)
				{
					foreach (var chunklet in chunkChunklets.Value)
					{
						if (chunklet.Position == chunkletPosition)
						{
							return chunklet.Mesh;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// When enabled, chunks that are neither rented by the current player nor bonus chunks are
		/// flagged grayscale and get grayscale materials, and the rest keep original materials.
		/// When disabled, every chunk is restored.
		/// </summary>
		public void HighlightPlayersRentedChunks(bool enable)
		{
			foreach (var chunkChunklets in _chunkletsList)
			{
				var chunk = chunkChunklets.Key;
				if (enable)
				{
					// A null or disposed chunk is left unchanged when highlighting is on.
					if ((chunk != null) && !chunk.IsDisposed)
					{
						if ((chunk.RentStatus != ChunkRentStatus.RentedByCurrentPlayer) &&
							(chunk.RentStatus != ChunkRentStatus.BonusChunk))
						{
							chunk.IsGrayscale = true;
							SetChunkletsMaterials(chunkChunklets.Value, _atlasResources.GetGrayscaledMaterialsByAtlasType);
						}
						else
						{
							SetOriginalChunkMaterial(chunkChunklets);
						}
					}
				}
				else
				{
					SetOriginalChunkMaterial(chunkChunklets);
				}
			}
		}

		/// <summary>
		/// The side length covers the radius on both sides plus the centre. For example, a radius
		/// of 3 gives 7 and an initial capacity of 7 * 7 * 7 = 343. Concurrency is the processor
		/// count minus one, but never below 2.
		/// </summary>
		public void Initialize(int loadRadius, Vector3i playerChunkletPosition)
		{
			var length = loadRadius * 2 + 1;
			_markToBuildChunkletHashSet =
				new ConcurrentDictionary<IChunklet, byte>(Math.Max(2, SystemInfo.processorCount - 1), length * length * length);
			_chunkletGameObjectFactory.Resize(length);
			_playerChunkletPosition = playerChunkletPosition;
		}

		public IEnumerable<IEntityNickname> NamedBlocksIter()
		{
			foreach (var ch in _chunkletWithNamedBlocks)
			{
				foreach (var nick in ch.NamedBlocks.Values)
				{
					yield return nick;
				}
			}
		}

		/// <summary>
		/// The mesh data pool is sized to the square of the diameter; for example, a diameter of 9
		/// gives 81.
		/// </summary>
		public void ResizeMap(uint loadDiameter)
		{
			_meshDataFactory.Resize(loadDiameter * loadDiameter);
			_chunkletGameObjectFactory.Resize((int)loadDiameter);
		}

		public void Update()
		{
			// Nothing runs until the initial chunks are built and the component is enabled.
			if(!IsAllInitialChunksBuilt || !Enabled) { return; }
			
			//На каждом апдейте собираем плоскости видимости камер
			_planesList.Clear();
			for (int i = 0; i < Camera.allCamerasCount; i++)
			{
				Camera cam = Camera.allCameras[i];
				// Only cameras whose culling mask includes layer 0 take part in visibility.
				if ((cam.cullingMask & 1) == 1)
				{
					_planesList.Add(GeometryUtility.CalculateFrustumPlanes(cam));
				}
			}
			foreach(var chunk in _chunkletsList)
			{
				IChunklet[] chunk1 = chunk.Value;
				// Each chunk gets its own task. A chunklet is visible if its bounds meet the
				// frustum of at least one collected camera.
				Action task = () =>
				{
					for (int j = 0; j < chunk1.Length; j++)
					{
						IChunklet curChunklet = chunk1[j];
						curChunklet.IsVisible = false;
						for(int i = 0; i < _planesList.Count; i++)
						{
							if (GeometryUtility.TestPlanesAABB(_planesList[i], curChunklet.Bounds))
							{ 
								curChunklet.IsVisible = true;
								break;
							}
						}
					}
				};
				_threadController.AddTask(task, Priority.MainThread, immediate: false);
			}

			// Prunes the build set: disposed chunklets are dropped, and so are chunklets that are
			// not building and pass CheckChunkletToBuild. Chunklets still building or still
			// failing the check stay.
			Action task1 = () =>
			{
				foreach (var chunklet in _markToBuildChunkletHashSet.Keys)
				{
					if (chunklet.IsDisposed)
					{
						_chunkletsToRemove.Add(chunklet);
						continue;
					}

					if (chunklet.IsBuilding ||
						!chunklet.CheckChunkletToBuild())
					{
						continue;
					}

					_chunkletsToRemove.Add(chunklet);
				}

				// Removals are collected first and applied after the loop rather than during it.
				for (var i = 0; i < _chunkletsToRemove.Count; i++)
				{
					byte b;
					_markToBuildChunkletHashSet.TryRemove(_chunkletsToRemove[i], out b);
				}
				_chunkletsToRemove.Clear();
			};
			
			_threadController.AddTask(task1, Priority.MainThread, immediate: false);
		}

		/// <summary>
		/// Takes a snapshot of the registry keys so that chunks removed during the loop do not
		/// affect it. Grayscale chunks are skipped, so their highlight materials are kept.
		/// </summary>
		public void UpdateLOD(Vector3i playerChunkletPosition)
		{
			_playerChunkletPosition = playerChunkletPosition;
			var keys = new List<IChunk>(_chunkletsList.Keys);
			for (var i = 0; i < keys.Count; i++)
			{
				var chunk = keys[i];
				if(chunk.IsGrayscale || chunk.Chunklets == null) { continue; }
				for (var j = 0; j < chunk.Chunklets.Length; j++)
				{
					SetChunkletLOD(chunk.Chunklets[j]);
				}
			}
		}

		/// <summary>
		/// Keeps a chunklet in the build set while it is building or while CheckChunkletToBuild
		/// fails. A chunklet that passes the check is not added.
		/// </summary>
		private void ChunkletOnChangeDirtyState(IChunklet chunklet)
		{
			if (chunklet.IsBuilding)
			{	
				_markToBuildChunkletHashSet.TryAdd(chunklet, 0);
			}
			else
			{
				if (!chunklet.CheckChunkletToBuild())
				{
					_markToBuildChunkletHashSet.TryAdd(chunklet, 0);
				}
			}
		}

		private void ChunkletOnVisibleStateChanged(Vector3i position, bool isShown)
		{
			if (VisibleStateChanged != null)
			{
				VisibleStateChanged(position, isShown);
			}
		}

		/// <summary>
		/// Sends PriorityDirty to the Highest queue and the other two statuses to Normal. The third
		/// Build argument is true only for LightDirty. Any other status queues nothing.
		/// </summary>
		private void OnBuildChunklet(DirtyStatus status, IChunklet chunklet)
		{
			Action task;
			switch (status)
			{
				case DirtyStatus.PriorityDirty:
					task = () => _chunkletBuilder.Build(chunklet, OnChunkletBuilt, false, true);
					_threadController.AddTask(task, Priority.Highest, TaskType.BuildChunklet, false);
					break;

				case DirtyStatus.Dirty:
					task = () => _chunkletBuilder.Build(chunklet, OnChunkletBuilt);
					_threadController.AddTask(task, Priority.Normal, TaskType.BuildChunklet);
					break;

				case DirtyStatus.LightDirty:
					task = () => _chunkletBuilder.Build(chunklet, OnChunkletBuilt, true);
					_threadController.AddTask(task, Priority.Normal, TaskType.BuildChunklet);
					break;
			}
		}

		/// <summary>
		/// Unsubscribes from the chunk and forgets its column. The chunklets are not disposed here.
		/// </summary>
		private void OnDisposed(IChunk chunk)
		{
			chunk.Disposed -= OnDisposed;
			IChunklet[] chunkletsArray;

			if (_chunkletsList.TryRemove(chunk, out chunkletsArray))
			{
				for (var i = 0; i < chunkletsArray.Length; i++)
				{
					chunkletsArray[i].ChunkletBuild -= OnBuildChunklet;
					byte b;
					_markToBuildChunkletHashSet.TryRemove(chunkletsArray[i], out b);
				}
			}
		}

		/// <summary>
		/// The mesh result may come from a worker, so all chunklet and scene changes run on the
		/// main thread. The build flags and the ChunkletBuilt event are raised before the mesh is
		/// checked.
		/// </summary>
		private void OnChunkletBuilt(IMeshData meshData, IChunklet chunklet, bool isPriority = false)
		{
			_threadController.AddTaskToMainThread(() =>
			{
				chunklet.IsBuilding = false;
				chunklet.IsBuilt = true;
				OnChunkletBuilt(chunklet.Position);
				if (meshData == null)
				{
					throw new ArgumentNullException(nameof(meshData));
				}

				// A chunklet that was disposed or is no longer near the player gets no game
				// object, and its mesh data is disposed.
				if (chunklet.IsDisposed || !chunklet.NearPlayer)
				{
					meshData.Dispose();
					return;
				}

				// Reuses the chunklet's existing game object and asks the factory only when it has
				// none.
				var chunkletGo = chunklet.ChunkletGO ?? _chunkletGameObjectFactory.CreateChunkletGameObject(chunklet);
				chunklet.SetChunkletGameObject(chunkletGo);
				chunklet.SetMesh(meshData);

				// Grayscale chunks keep the materials set by highlighting, so LOD is skipped for
				// them.
				if (!_map.GetChunk((Vector2i)chunklet.Position).IsGrayscale)
				{
					SetChunkletLOD(chunklet);
				}

				if (_isChunkletInvisibleMode)
				{
					chunklet.EnableRenderer(false);
				}

				if (chunklet.NamedBlocks.Count > 0)
				{
					_chunkletWithNamedBlocks.Add(chunklet);
				}
			}, isPriority, TaskType.BuildChunklet);
		}

		private void OnChunkletBuilt(Vector3i position)
		{
			if (ChunkletBuilt != null)
			{
				ChunkletBuilt(position);
			}
		}

		/// <summary>
		/// The LOD level is half the chunklet distance to the player, rounded down. For example, a
		/// distance of 5 gives 2 and a distance of 1.9 gives 0.
		/// </summary>
		private void SetChunkletLOD(IChunklet chunklet)
		{
			var lod = (int)(Vector3i.Distance(chunklet.Position, _playerChunkletPosition) * 0.5f);
			var chunkletGo = chunklet.ChunkletGO;
			if (chunkletGo == null)
			{
				return;
			}

			var atlasTypes = chunkletGo.AtlasTypes;
			if (atlasTypes == AtlasType.None)
			{
				return;
			}

			List<Material> materials = new List<Material>();
			AtlasType[] vals = (AtlasType[])Enum.GetValues(typeof(AtlasType));
			//Почему не начинаем с 0? 0 это AtlasType.Non. 
			//Единичка единственный бит. При записи чанк-атласов в чанклет единичка используется на первую проекцию. 
			//Если мы начнем отсчет с 0, то пройдем эту проекцию, что не правильно так как проекция может содержать данные. При НОН проекция = ПУСТО
			for(int i = 1; i < vals.Length; i++)
			{
				AtlasType atlasType = vals[i];
				if ((atlasTypes & atlasType) == atlasType)
				{
					Material material = _atlasResources.GetMaterialByAtlasType(atlasType, lod);
					// Atlas types that have no material for this LOD are left out of the array.
					if (material != null)
					{
						materials.Add(material);

					}
				}
			}
			chunklet.SetMaterials(materials.ToArray());
		}
		/// <summary>
		/// For each chunklet with a game object and at least one atlas type, builds one material
		/// per flag set in AtlasTypes.
		/// </summary>
		private static void SetChunkletsMaterials(IChunklet[] chunklets, Func<AtlasType, Material> getFunc)
		{
			for (var j = 0; j < chunklets.Length; j++)
			{
				var chunkletGo = chunklets[j].ChunkletGO;
				if (chunkletGo == null)
				{
					continue;
				}

				var atlasTypes = chunkletGo.AtlasTypes;
				if (atlasTypes == AtlasType.None)
				{
					continue;
				}

				List<Material> grayscaledMaterials = new List<Material>();
				var types = Enum.GetValues(typeof(AtlasType));
				// Tests bit positions 0 to n - 1, where n is the number of AtlasType values. Each
				// set flag is mapped through getFunc.
				for (var i = 0; i < types.Length; i++)
				{
					var atlasType = (AtlasType)(1 << i);
					if ((atlasTypes & atlasType) == atlasType)
					{
						grayscaledMaterials.Add(getFunc(atlasType));
					}
				}
				chunklets[j].SetMaterials(grayscaledMaterials.ToArray());
			}
		}

		private void SetOriginalChunkMaterial(KeyValuePair<IChunk, IChunklet[]> chunkChunklets)
		{
			chunkChunklets.Key.IsGrayscale = false;
			// Restored materials always use LOD 0, whatever the player's distance.
			SetChunkletsMaterials(chunkChunklets.Value, a => _atlasResources.GetMaterialByAtlasType(a, 0));
		}
	}
}
