/*
 * Applies block puts and removals to the loaded map and queues the light and redraw work that
 * follows. Incoming block events in ProcessModifiedBlockEvent are buffered while their chunk is
 * locked, parked until the chunk is present (replayed by ProcessDelayedPutBlockOnChunk), or
 * applied at once through PutBlockData or the old block's BreakBlock. PutBlockData and
 * RemoveBlockData write the chunk on the calling thread, then queue a main-thread task that
 * notifies neighbours and queues a high-priority task that recomputes precipitation height,
 * heightmap and light. That task returns the chunklets to redraw; they collect in a set shared
 * under _lockObject, which every second time-controller tick flushes by marking them dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Controller.SFX;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using static Planet.Model.Map.Chunklet;
using Planet.Service.Network;
using Planet.Service.ParticleGenerator;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;
using IThreadController = Planet.Controller.IThreadController;

namespace Planet.Service.Map
{
	/// <summary>
	/// Both the worker tasks and the tick handler touch _chunklets and _lockedChunks, so each
	/// access to them goes through _lockObject.
	/// </summary>
	public class BlocksProcessService : IBlocksProcessService, IReleasable
	{
		/// <summary>
		/// Chunklet positions waiting to be marked dirty, each paired with the sendEvent flag of
		/// the change that produced it; true later selects SetPriorityDirty.
		/// </summary>
		private readonly HashSet<Couple<Vector3i, bool>> _chunklets = new HashSet<Couple<Vector3i, bool>>();

		private readonly IBlockDataFactory _blockDataFactory;

		/// <summary>
		/// Block-event actions for chunks that were not present yet, kept in arrival order per
		/// chunk position; unlike the locked-chunk data this is not guarded by _lockObject.
		/// </summary>
		private readonly Dictionary<Vector2i, List<Action>> _delayedPutBlockProcessDict = new Dictionary<Vector2i, List<Action>>();

		private readonly IDelayedStartLauncher _delayedStartLauncher;
		public event Action HeightMapChanged;
		public event Action PrecipitationHeightMapChanged;

		private readonly ILightCalculationService _lightCalculationService;
		private readonly IMap _map;

	    private ITextMeshGameObjectFactory _textMeshGameObjectFactory;
	    private IThreadController _threadController;
		private readonly IToolsService _toolsService;
		private IBlockSfxController _blockSfxController;
	    private IEnvironmentController _environmentController;
		/// <summary>
		/// Delay passed to _delayedStartLauncher after which a locked chunk is unlocked on its own,
		/// so its buffered events get applied even without an explicit unlock.
		/// </summary>
		private const int MaxTimeToLockChunk = 1000;

		// Some actions will be applied only after chunk are initialized
		private readonly Dictionary<Vector2i, LockedChunkInfo> _lockedChunks = new Dictionary<Vector2i, LockedChunkInfo>();

		private readonly object _lockObject = new object();

		/// <summary>
		/// Flips between 0 and 1 on each tick; pending chunklets are flushed only on ticks where it
		/// returns to 0.
		/// </summary>
		private byte _evenTick;
		private IParticleGeneratorService _particleGeneratorService;
		private IProcessActionService _processActionService;
	    /// <summary>
	    /// The light service receives the map before anything else uses it, and the tick
	    /// subscription made here is removed again in Release.
	    /// </summary>
	    public BlocksProcessService(IBlockDataFactory blockDataFactory,
	        ILightCalculationService lightCalculationService, IMap map,
            IProcessActionService processActionService, IThreadController threadController,
            IToolsService toolsService,  IDelayedStartLauncher delayedStartLauncher, 
            ITextMeshGameObjectFactory textMeshGameObjectFactory, IParticleGeneratorService particleGeneratorService, 
            IEnvironmentController environmentController, IBlockSfxController blockSfxController)
		{
			_blockDataFactory = blockDataFactory;
			_lightCalculationService = lightCalculationService;

			_lightCalculationService.SetMap(map);
			_map = map;
			_processActionService = processActionService;
			_threadController = threadController;
			_toolsService = toolsService;
			_delayedStartLauncher = delayedStartLauncher;
			_textMeshGameObjectFactory = textMeshGameObjectFactory;
            _particleGeneratorService = particleGeneratorService;
		    _environmentController = environmentController;
		    _blockSfxController = blockSfxController;

			_toolsService.TimeController.Tick += TimeControllerOnTick;
		}

		public void ApplyItemToBlock(Vector3i globalPosition, pItem handItem, int tdl)
		{
			_processActionService.ApplyItemToBlockAction(Chunk.ToChunkPosition(globalPosition), Chunk.ToLocalPosition(globalPosition), handItem, tdl);
		}

		/// <summary>
		/// Call once the chunk becomes present: its queued actions run in arrival order, then the
		/// entry is dropped so they cannot run twice; an unknown chunk does nothing.
		/// </summary>
		public void ProcessDelayedPutBlockOnChunk(Vector2i chunkPosition)
		{
			if (_delayedPutBlockProcessDict.ContainsKey(chunkPosition))
			{
				foreach (var act in _delayedPutBlockProcessDict[chunkPosition])
				{
					act.Invoke();
				}
				_delayedPutBlockProcessDict.Remove(chunkPosition);
			}
		}

		public void ProcessModifiedBlockEvent(BlockInfo blockInfo)
		{
			var chunkPosition = new Vector2i(blockInfo.chunkX, blockInfo.chunkZ);
			
			// Wrapped in a closure so it can run now or later; map contents are read when it runs,
			// not when the event arrives.
			var processModifiedBlockEvent = new Action(() =>
			{
				var pos = Chunk.ToWorldPosition(chunkPosition, new Vector3i(blockInfo.x, blockInfo.y, blockInfo.z));
				var blockData = _map.GetBlockData(pos.X, pos.Y, pos.Z);
				var oldBlock = _map.GetBlock(blockData.Id);

				// A non-zero type is a put; type 0 means removal through the old block's
				// BreakBlock.
				if ((byte)blockInfo.blockType != 00)
				{
					if (blockInfo.blockType == (int)BlockType.BLOCK_DOUBLE_FLOWER || 
						blockInfo.blockType == (int)BlockType.BLOCK_LARGE_FLOWER)
					{
						// For these two flower types, an event whose data has bit 0x08 set is
						// dropped.
						if ((blockInfo.BlockData & 0x08) == 8)
						{
							return;
						}
					}

					// An event matching the cell's current id and metadata changes nothing and is
					// skipped.
					if (blockData.Id == (byte) blockInfo.blockType && blockData.Metadata == (byte) blockInfo.BlockData)
					{
						return;
					}

					// A different, non-replaceable block already in the cell is broken first, then
					// the new data is written with sendEvent and notifyNeighbour both false.
					if (oldBlock != null && !oldBlock.IsReplaceable(blockData.Metadata) && 
						((byte) blockInfo.blockType) != blockData.Id)
					{
						oldBlock.BreakBlock(this, pos, null, false);
					}

					PutBlockData((byte) blockInfo.blockType, (byte) blockInfo.BlockData, pos, false, false);
				}
				else
				{
					if (oldBlock != null)
					{
						oldBlock.BreakBlock(this, pos);
				    }
				}
			});

			// While the chunk is locked the raw BlockInfo is stored; UpdateListOfLockedChunks
			// later feeds it back into this method.
			lock (_lockObject)
			{
				if (_lockedChunks.ContainsKey(chunkPosition))
				{
					var lockedChunkInfo = _lockedChunks[chunkPosition];
					if (lockedChunkInfo.Locked)
					{
						lockedChunkInfo.BlockInfoList.Add(blockInfo);
						return;
					}
				}
			}
			if (!_map.IsChunkPresent(chunkPosition))
			{
				if (_delayedPutBlockProcessDict.ContainsKey(chunkPosition))
				{
					_delayedPutBlockProcessDict[chunkPosition].Add(processModifiedBlockEvent);
				}
				else
				{
					_delayedPutBlockProcessDict.Add(chunkPosition, new List<Action>() { processModifiedBlockEvent });
				}
			}
			else
			{
				processModifiedBlockEvent.Invoke();
			}
		}

		/// <summary>
		/// Returns early for id 0, indestructible cells, a missing or disposed chunk, or an
		/// unchanged cell when sendEvent is false.
		/// </summary>
		public virtual void PutBlockData(byte blockId, byte metaData, Vector3i pos, bool sendEvent = true,
			bool notifyNeighbour = true, pBlockEntity blockEntity = null)
		{
			// The two light arguments are overwritten below with the old cell's light, so the put
			// keeps existing light until the background relight runs.
			BlockData blockDataToBuild = _blockDataFactory.CreateBlockData(blockId, metaData, 1, 1);
			
			if (blockDataToBuild.Id == 0)
			{
				return;
			}

			var oldBlockData = _map.GetBlockData(pos.X, pos.Y, pos.Z);

			// && binds tighter than ||: indestructible cells are never replaced, while an
			// identical id and metadata is skipped only when sendEvent is false.
			if (oldBlockData.IsIndestructible || oldBlockData.Id == blockDataToBuild.Id && blockDataToBuild.Metadata == oldBlockData.Metadata && !sendEvent)
			{
				return;
			}

			blockDataToBuild.BlockLight = oldBlockData.BlockLight;
			blockDataToBuild.SkyLight = oldBlockData.SkyLight;
			var chunkPosition = Chunk.ToChunkPosition(pos);
			var localPosition = Chunk.ToLocalPosition(pos);

			IChunk chunk = _map.GetChunkInstance(chunkPosition);
			
			if (chunk == null || chunk.IsDisposed)
			{
				return;
			}

			if (chunk.IsDisposed)
			{
				return;
			}
			
			// The cell is written at once on the calling thread; only the follow-up notification
			// and lighting are deferred.
			chunk.SetBlockData(blockDataToBuild, localPosition);

			var block = _map.GetBlock(blockDataToBuild.Id);
			if (block != null)
			{
				block.DependentPut(this, metaData, pos);
			}

			// Order matters: neighbours are notified on the main thread first, and only then is
			// the background lighting task queued, capturing this chunk and local position.
			_threadController.AddTaskToMainThread(() =>
			{
				if (notifyNeighbour)
				{
					NotifyBlockChange(pos);
				}

				{
					_threadController.AddTask(() =>
					{
						// Null means the chunk was disposed before the task ran, so nothing is
						// queued for redraw.
						Vector3i[] arr = PutBlockProcessing(pos, chunk, localPosition, blockDataToBuild);
						if (arr == null)
						{
							return;
						}

						// Locked because the tick handler enumerates and clears _chunklets on
						// another call path.
						lock (_lockObject)
						{
							for (var i = 0; i < arr.Length; i++)
							{
								_chunklets.Add(new Couple<Vector3i, bool>(arr[i], sendEvent));
							}
						}

					}, Priority.High, TaskType.RebuildMap, sendEvent);
				}
			}, sendEvent, TaskType.RebuildMap);
			
			// The put is reported after the local write and scheduling; RemoveBlockData reports
			// before looking up the chunk.
			if (sendEvent)
			{
				_processActionService.PutBlockAction(localPosition, chunkPosition, blockDataToBuild.Id,
					blockDataToBuild.Metadata, blockEntity);
			}
		}

		/// <summary>
		/// Skips indestructible and already-empty cells; otherwise empties the cell, cleans
		/// per-block side data, and runs the same notify-then-relight pipeline as PutBlockData.
		/// </summary>
		public void RemoveBlockData(Vector3i pos, bool sendEvent = true, bool notifyNeighbour = true)
		{
			var blockData = _map.GetBlockData(pos.X, pos.Y, pos.Z);

			if (blockData.IsIndestructible || blockData.IsEmpty)
			{
				return;
			}
            
            SLogger.Log(SLogger.LogComponents.Blocks, () => "Removing block in chunklet: " + Chunklet.ToChunkletPosition(pos) + " pos: " + Chunklet.ToLocalPosition(pos), false);
			// The empty cell keeps the old cell's sky and block light values until the relight
			// task recomputes them.
			BlockData newBlockData = 
				_blockDataFactory.CreateBlockData(0, 0, blockData.SkyLight, blockData.BlockLight);

			var chunkPosition = Chunk.ToChunkPosition(pos);
			var localPosition = Chunk.ToLocalPosition(pos);
			if (sendEvent)
			{
				// Sent before the chunk check, so the removal is reported even when the chunk is
				// missing or disposed.
				_processActionService.PutBlockAction(localPosition, chunkPosition, 0, 0);
			}

			IChunk chunk = _map.GetChunkInstance(chunkPosition);
			
			if (chunk == null || chunk.IsDisposed)
			{
				return;
			}

			_threadController.AddTaskToMainThread(()=>_particleGeneratorService.RemoveParticle(pos), false);
			chunk.SetBlockData(newBlockData, localPosition);
		    
		    // The low four bits give y inside a 16-high chunklet and pos.Y >> 4 picks its index:
		    // for y 37 that is chunklet 2, y 5.
		    var lyPos = localPosition.Y & 15;
            var localPos2 = new Vector3i(localPosition.X, lyPos, localPosition.Z);
            var chunklet = chunk.Chunklets[pos.Y >> 4];
		    // Side data kept per chunklet must go with the block: cauldron info is removed, a
		    // sign's text object is returned to its factory before its entry is removed, and TNT
		    // shows crash particles on the main thread using light sampled now.
		    switch (blockData.Id)
		    {
		        case (byte) BlockIdsEnum.Cauldron:
		        {
		            CauldronInfo info;
		            chunklet.CauldronsInfos.TryRemove(localPos2, out info);
		            break;
		        }
		        case (byte) BlockType.BLOCK_SIGN_OAK:
		        case (byte) BlockType.BLOCK_WALLSIGN:
		        {
		            ITextMeshGameObject tmp;
					if (chunklet.SignBlockText.TryGetValue(localPos2, out tmp))
					{
						_textMeshGameObjectFactory.PutGameObject(tmp);
						chunklet.SignBlockText.TryRemove(localPos2, out tmp);
					}
		            break;
		        }
                case (byte) BlockType.BLOCK_TNT:
                {
					var block = _map.GetBlock(blockData.Id);
					var particlesLight = _environmentController.GetBlockLight(pos);
					var center = block.GetSelectedBoundingBox(pos, blockData.Metadata).center;
                    _threadController.AddTaskToMainThread(() =>
                    {
						_blockSfxController.ShowCrashParticles(center, block, blockData.Metadata, particlesLight);
                    }, false);
                    break;
                }
		    }
			_threadController.AddTaskToMainThread(() =>
			{
				if (notifyNeighbour)
				{
					NotifyBlockChange(pos);
				}

				{
					_threadController.AddTask(() =>
					{
						Vector3i[] arr = RemoveBlockProcessing(pos, chunk, localPosition);
						if (arr == null)
						{
							return;
						}

						lock (_lockObject)
						{
							for (var i = 0; i < arr.Length; i++)
							{
								// Same content as the constructor form used in PutBlockData, built
								// with Set.
								var cp = new Planet.Tools.Couple<Vector3i, bool>();
								cp.Set(arr[i], sendEvent);
								_chunklets.Add(cp);
							}
						}

					}, Priority.High, TaskType.RebuildMap, sendEvent);
				}
			}, sendEvent, TaskType.RebuildMap);
		}

		/// <summary>
		/// Locking starts buffering events and schedules an automatic unlock; unlocking replays the
		/// buffer and forgets the chunk.
		/// </summary>
		public void UpdateListOfLockedChunks(Vector2i chunkPosition, bool needLock)
		{
			lock (_lockObject)
			{
				if (_lockedChunks.ContainsKey(chunkPosition))
				{
					LockedChunkInfo lockedChunkInfo = _lockedChunks[chunkPosition];
					// LockedChunkInfo is a struct, so the changed copy must be written back; the
					// list is shared by reference.
					lockedChunkInfo.Locked = needLock;
					_lockedChunks[chunkPosition] = lockedChunkInfo;
					
					if (needLock)
					{
						_delayedStartLauncher.PerformAction(() =>
						{
							UpdateListOfLockedChunks(chunkPosition, false);
						}, MaxTimeToLockChunk);
					}
					else
					{
						// The entry already reads Locked false, and the Monitor lock is
						// re-entrant, so each replayed event is applied instead of being buffered
						// again.
						for (var i = 0; i < lockedChunkInfo.BlockInfoList.Count; i++)
						{
							ProcessModifiedBlockEvent(lockedChunkInfo.BlockInfoList[i]);
						}

						lockedChunkInfo.BlockInfoList.Clear();
						_lockedChunks.Remove(chunkPosition);
					}
					
				}
				else
				{
					// Unlocking a chunk that is not tracked does nothing, which also covers
					// delayed unlocks firing after a manual one.
					if (needLock)
					{
						_lockedChunks[chunkPosition] = new LockedChunkInfo()
						{
							Locked = true,
							BlockInfoList = new List<BlockInfo>()
						};
						
						_delayedStartLauncher.PerformAction(() =>
						{
							UpdateListOfLockedChunks(chunkPosition, false);
						}, MaxTimeToLockChunk);
					}
				}
			}
		}

		private void TimeControllerOnTick()
		{
			_evenTick = (byte) (_evenTick ^ 1);

			if (_evenTick == 1)
			{
				return;
			}

			lock (_lockObject)
			{
				{
					// Stub and disposed chunklets are skipped; the rest are dirtied with priority
					// when the change was sent as an event.
					foreach (Couple<Vector3i, bool> chunklet in _chunklets)
					{
						IChunklet data = _map.GetChunkletData(chunklet.First);
						if (!data.IsStub && !data.IsDisposed)
						{
							if (chunklet.Second)
								data.SetPriorityDirty();
							else
							{
								data.SetDirty();
							}
						}
					}
					_chunklets.Clear();
				}
			}
		}


		/// <summary>
		/// Stored height is one above the highest cell that blocks movement or is liquid. It is
		/// rescanned downward from pos.Y when the removed block sat just below it or a put lands at
		/// or above it: putting a solid block at 70 over height 64 gives 71; if the scan finds
		/// nothing the value stays.
		/// </summary>
		private void CalculatePrecipitationHeightMap(Vector3i pos, IChunk chunk, Vector3i localPosition,
			bool removeBlock)
		{
			short precipitationHeight = chunk.PrecipitationHeightMap[localPosition.X][localPosition.Z];

			if (removeBlock && precipitationHeight == pos.Y + 1 || !removeBlock && precipitationHeight <= pos.Y)
			{
				for (int i = pos.Y; i >= 0; i--)
				{
					BlockMaterial blockMaterial = _map.GetBlockMaterial(pos.X, i, pos.Z);
					if (blockMaterial.BlocksMovement || blockMaterial.IsLiquid)
					{
						chunk.PrecipitationHeightMap[localPosition.X][localPosition.Z] = (short) (++i);

						if (chunk.IsDisposed)
						{
							break;
						}

						OnPrecipitationHeightMapChanged();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each neighbour in Vector3i.Directions gets the changed position and the direction from
		/// it to that neighbour.
		/// </summary>
		private void NotifyBlockChange(Vector3i position)
		{
			for (int i = 0, l = Vector3i.Directions.Length; i < l; i++)
			{
				var neighbourPosition = position + Vector3i.Directions[i];
				var block = _map.GetBlock(neighbourPosition.X, neighbourPosition.Y, neighbourPosition.Z);
				if (block != null)
				{
					block.OnNeighborBlockChange(this, position, Vector3i.Directions[i]);
				}
			}
		}

		private void OnHeightMapChanged()
		{
			if (HeightMapChanged != null)
			{
				HeightMapChanged();
			}
		}

		private void OnPrecipitationHeightMapChanged()
		{
			if (PrecipitationHeightMapChanged != null)
			{
				PrecipitationHeightMapChanged();
			}
		}

		/// <summary>
		/// Runs in the background task; returns the chunklets needing a redraw, or null if the
		/// chunk is disposed.
		/// </summary>
		private Vector3i[] PutBlockProcessing(Vector3i pos, IChunk chunk, Vector3i localPosition, BlockData blockDataToBuild)
		{
			if (chunk.IsDisposed)
			{
				return null;
			}

			{
				CalculatePrecipitationHeightMap(pos, chunk, localPosition, false);
			}

			var visited = new HashSet<Vector3i>();

			short heightMapValue = chunk.HeightMap[localPosition.X][localPosition.Z];
			// Opaque or fluid blocks stop sunlight. At or above the heightmap, height becomes
			// pos.Y + 1 and sky light is recomputed from pos.Y down to the old height: old 64,
			// opaque put at 70 gives 71 and relights 70 to 64.
			if (!blockDataToBuild.IsTransparent || blockDataToBuild.IsFluid)
			{
				if (heightMapValue <= pos.Y)
				{
					// Now we must update heightmap for subsequent removeBlockProcessing
					chunk.HeightMap[localPosition.X][localPosition.Z] = (short) (pos.Y + 1);
					UpdateHasBlockOnHeightMapFlag(chunk);

					{
						for (int i = pos.Y; i >= heightMapValue; i--)
						{
							_lightCalculationService.UpdateLight(LightType.Sky, pos.X, i, pos.Z,
								visited);
						}
					}

					// Если блок на границе чанков - ставим флаг что чанклет соседний должен быть ребилжен
					if (heightMapValue % Chunklet.SizeY == 0)
					{
						var chlPos = Chunklet.ToChunkletPosition(pos.X, heightMapValue - 1, pos.Z);
						_map.GetChunkletData(chlPos).SetLightDirty();
					}
				}
				else
				{
							_lightCalculationService.UpdateLight(LightType.Sky, pos.X, pos.Y, pos.Z,
								visited);
				}

			}
			else
			{
						_lightCalculationService.UpdateLight(LightType.Sky, pos.X, pos.Y, pos.Z,
							visited);
			}

				// Block light is recomputed for every put, whatever happened to the sky light.
				_lightCalculationService.UpdateLight(LightType.Block, pos.X, pos.Y, pos.Z, visited);
			var chunkletPosition = Chunklet.ToChunkletPosition(pos);
			var chunklet = _map.GetChunkletData(chunkletPosition);
			var dirtyChunklets = new HashSet<Vector3i> { chunklet.Position };

			// The block's chunklet plus each neighbour's chunklet get a full redraw; non-empty
			// neighbours whose id is not 0xFF also get bit 0x40 set in their data.
			for (int i = 0, l = Vector3i.Directions.Length; i < l; i++)
			{
				var neighbourPosition = pos + Vector3i.Directions[i];
				dirtyChunklets.Add(Chunklet.ToChunkletPosition(neighbourPosition));

				BlockData data = _map.GetBlockData(neighbourPosition.X, neighbourPosition.Y, neighbourPosition.Z);

				if (data.Id != 0xFF && !data.IsEmpty)
				{
					data.Data |= 0x40;
					_map.SetBlockLite(data, neighbourPosition);
				}
			}

			// Chunklets the light update touched outside the redraw set are only marked
			// light-dirty.
			visited.ExceptWith(dirtyChunklets);

			foreach (var visitedPosition in visited)
			{
				_map.GetChunkletData(visitedPosition).SetLightDirty();
			}

			return dirtyChunklets.ToArray();
		}

		/// <summary>
		/// Mirror of PutBlockProcessing for a removed block; unlike it, this does not check for a
		/// disposed chunk first.
		/// </summary>
		private Vector3i[] RemoveBlockProcessing(Vector3i pos, IChunk chunk, Vector3i localPosition)
		{
			CalculatePrecipitationHeightMap(pos, chunk, localPosition, true);

			var visited = new HashSet<Vector3i>();

			short heightMapValue = chunk.HeightMap[localPosition.X][localPosition.Z];
			//removing block causes easier sun light propagation here, just move down until corresponding heightmap point
			if (heightMapValue == pos.Y + 1)
			{
				// The removed block was the top one, so the scan finds the next opaque or fluid
				// cell and puts the height one above it; then sky light is recomputed down to that
				// height: old 71, removal at 70, next solid at 63 gives 64 and relights 70 to 64.
				for (var y = pos.Y; y >= 0; y--)
				{
					var block = _map.GetBlockData(pos.X, y, pos.Z);
					if ((!block.IsTransparent)|| block.IsFluid) 
					{
						chunk.HeightMap[localPosition.X][localPosition.Z] = (short) (++y);
						UpdateHasBlockOnHeightMapFlag(chunk);
						break;
					}
				}

				heightMapValue = chunk.HeightMap[localPosition.X][localPosition.Z];
				for (int i = pos.Y; i >= heightMapValue; i--)
				{
					_lightCalculationService.UpdateLight(LightType.Sky, pos.X, i, pos.Z,
						visited);
				}

				// Если блок на границе чанков - ставим флаг что чанклет соседний должен быть ребилжен
				if (heightMapValue % Chunklet.SizeY == 0)
				{
					var chlPos = Chunklet.ToChunkletPosition(pos.X, heightMapValue - 1, pos.Z);
					_map.GetChunkletData(chlPos).SetLightDirty();
				}
			}
			else
			{
				_lightCalculationService.UpdateLight(LightType.Sky, pos.X, pos.Y, pos.Z, visited);
			}

			_lightCalculationService.UpdateLight(LightType.Block, pos.X, pos.Y, pos.Z, visited);

			var chunkletPosition = Chunklet.ToChunkletPosition(pos);
			var chunklet = _map.GetChunkletData(chunkletPosition);
			var dirtyChunklets = new HashSet<Vector3i> { chunklet.Position };

			for (int i = 0; i < Vector3i.Directions.Length; i++)
			{
				var neighbourPosition = pos + Vector3i.Directions[i];

				BlockData data = _map.GetBlockData(neighbourPosition.X, neighbourPosition.Y, neighbourPosition.Z);

				if (data.Id != 0xFF && !data.IsEmpty)
				{
					data.Data |= 0x40;
					_map.SetBlockLite(data, neighbourPosition);
				}
				dirtyChunklets.Add(Chunklet.ToChunkletPosition(neighbourPosition));
			}

			visited.ExceptWith(dirtyChunklets);

			foreach (var visitedPosition in visited)
			{
				_map.GetChunkletData(visitedPosition).SetLightDirty();
			}

			return dirtyChunklets.ToArray();
		}


		/// <summary>
		/// HeightMapChanged is raised from inside the task queued by AddTask, not from the
		/// main-thread task; nothing happens for a disposed chunk.
		/// </summary>
		private void UpdateHasBlockOnHeightMapFlag(IChunk chunk)
		{
			if (chunk.IsDisposed)
			{
				return;
			}
			OnHeightMapChanged();
			chunk.UpdateHasBlockOnHeightMapOnChunklets();
			
		}

		/// <summary>
		/// Clears every queue, cancels pending delayed unlocks and drops the tick subscription;
		/// returns null.
		/// </summary>
		public IList<IReleasable> Release()
		{
			lock (_lockObject)
			{
				_chunklets.Clear();
                _lockedChunks.Clear();
            }
            _delayedPutBlockProcessDict.Clear();

			_delayedStartLauncher.StopAll();
			_toolsService.TimeController.Tick -= TimeControllerOnTick;

			
			_processActionService = null;
			_particleGeneratorService = null;

            _blockSfxController = null;
		    _environmentController = null;

            return null;
		}

		/// <summary>
		/// Value type: code that modifies a copy must store it back into _lockedChunks.
		/// </summary>
		private struct LockedChunkInfo
		{
			public bool Locked;
			public List<BlockInfo> BlockInfoList;
		}
	}
}
