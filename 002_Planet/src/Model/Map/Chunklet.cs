/*
 * Holds the state of one 16×16×16 block region: its block counts, its dirty status, its rendered
 * game object and per-block extras such as cauldrons, sign texts and named blocks. It also
 * provides static helpers that convert between world, chunklet and local block coordinates. The
 * SetDirty, SetPriorityDirty and SetLightDirty methods mark the chunklet and raise
 * ChangeDirtyState. A caller then polls CheckChunkletToBuild, which raises ChunkletBuild and sets
 * IsBuilding until SetChunkletGameObject or Disable clears it. NearPlayer changes and empty-mesh
 * events from the game object feed one shared visibility flag, and VisibleStateChanged fires only
 * when that flag flips.
 */
using System;
using System.Collections.Concurrent;
using Planet.Enums;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity;
using Planet.View.Map;
using UnityEngine;

namespace Planet.Model.Map
{
	public class Chunklet : IChunklet
	{
		/// <summary>
		/// 4096 blocks; IsAllBLocksEmpty and IsSolid compare the public counters against this
		/// total.
		/// </summary>
		public const int BlocksCount = 16 * 16 * 16;

		public const byte SizeX = 16;
		public const byte SizeY = 16;
		public const byte SizeZ = 16;
		/// <summary>
		/// Shifting by 4 bits equals dividing by 16, and the 0xF mask in ToLocalPosition relies on
		/// these widths staying 4.
		/// </summary>
		public const byte SizeXBits = 4;
		public const byte SizeYBits = 4;
		public const byte SizeZBits = 4;

		/// <summary>
		/// Local (15,15,15), the inclusive upper corner used by ToChunkletBounds.
		/// </summary>
		private static readonly Vector3i MaxPositionVector = new Vector3i(SizeX - 1, SizeY - 1, SizeZ - 1);
		/// <summary>
		/// Local (8,8,8), used as the centre of Bounds.
		/// </summary>
		private static readonly Vector3i ChunkletCenter = new Vector3i(SizeX / 2, SizeY / 2, SizeZ / 2);
		private static readonly Vector3 ChunkletSize = new Vector3(SizeX, SizeY, SizeZ);
		/// <summary>
		/// Last visibility value reported through VisibleStateChanged; only
		/// CheckIsVisibleStateChanged changes it.
		/// </summary>
		private bool _currentVisibleState;
		private bool _nearPlayer;

		public Chunklet(Vector3i position)
		{
			CauldronsInfos = new ConcurrentDictionary<Vector3i, CauldronInfo>();
			SignBlockText = new ConcurrentDictionary<Vector3i, ITextMeshGameObject>();
			NamedBlocks = new ConcurrentDictionary<Vector3i, IEntityNickname>();

			// A new chunklet counts every block as empty; the counters have public setters and
			// this class never updates them itself.
			SolidBlocksCount = 0;
			EmptyBlocksCount = BlocksCount;

			Position = position;
			// Example: position (1,0,2) gives a world centre of (24,8,40), and the size of 16
			// makes x span 16 to 32.
			Bounds = new Bounds((Vector3)ToWorldPosition(Position, ChunkletCenter), ChunkletSize);
			Dirty = DirtyStatus.None;
			IsBuilt = false;
		}

		public event Action<IChunklet> ChangeDirtyState;
		public event Action<DirtyStatus, IChunklet> ChunkletBuild;
		public event Action<Vector3i, bool> VisibleStateChanged;

		public Bounds Bounds { get; private set; }

		public ConcurrentDictionary<Vector3i, CauldronInfo> CauldronsInfos { get; private set; }

		public IChunkletGameObject ChunkletGO { get; private set; }
		public DirtyStatus Dirty { get; private set; }
		public int EmptyBlocksCount { get; set; }
		public bool HasBlockOnHeightMap { get; set; }

		public bool IsAllBLocksEmpty
		{
			get { return EmptyBlocksCount == BlocksCount; }
		}

		public bool IsBuilding { get; set; }
		public bool IsBuilt { get; set; }
		public bool IsDisposed { get; private set; }

		public bool IsMeshEmpty
		{
			// With no game object yet, the mesh counts as empty.
			get { return ChunkletGO == null || ChunkletGO.IsEmpty; }
		}

		public virtual bool IsSolid
		{
			get { return SolidBlocksCount == BlocksCount; }
		}

		public virtual bool IsStub
		{
			get { return false; }
		}

		public bool IsVisible { get; set; }

		public Mesh Mesh
		{
			get
			{
				if (ChunkletGO != null)
				{
					return ChunkletGO.Mesh;
				}
				else
				{
					return null;
				}
			}
		}

		public ConcurrentDictionary<Vector3i, IEntityNickname> NamedBlocks { get; private set; }

		public bool NearPlayer
		{
			get
			{
				return _nearPlayer;
			}
			set
			{
				// Visibility is rechecked only on a real change, so repeated Enable calls raise
				// nothing.
				if (value != _nearPlayer)
				{
					_nearPlayer = value;
					if (CheckIsVisibleStateChanged())
					{
						OnVisibleStateChanged();
					}
				}
			}
		}

		public Vector3i Position { get; private set; }
		public ConcurrentDictionary<Vector3i, ITextMeshGameObject> SignBlockText { get; private set; }
		public int SolidBlocksCount { get; set; }

		/// <summary>
		/// Returns whether a build is in progress. Dirty is cleared only after a build event has
		/// been raised, so a skipped chunklet stays dirty and is retried on the next call. A
		/// chunklet that already has a game object but is not visible is skipped. One with no game
		/// object builds even when not visible. LightDirty builds only when the game object exists
		/// and is active.
		/// </summary>
		public bool CheckChunkletToBuild()
		{
			if (IsDisposed)
			{
				SLogger.LogWarning(SLogger.LogComponents.Map, () => "ChunkletGO " + Position + " was disposed");
				return IsBuilding;
			}

			if (Dirty == DirtyStatus.None
				|| IsBuilding)
			{
				return IsBuilding;
			}

			if (ChunkletGO != null && IsVisible == false)
			{
				return IsBuilding;
			}

			switch (Dirty)
			{
				case DirtyStatus.Dirty:
				case DirtyStatus.PriorityDirty:
					IsBuilding = true;
					OnChunkletBuild(Dirty);
					break;
				case DirtyStatus.LightDirty:
					if (ChunkletGO != null && ChunkletGO.IsActive)
					{
						IsBuilding = true;
						OnChunkletBuild(DirtyStatus.LightDirty);
					}
					else
					{
						return IsBuilding;
					}

					break;
			}

			// Reached only after a Dirty, PriorityDirty or successful LightDirty build request.
			Dirty = DirtyStatus.None;

			return IsBuilding;
		}

		public void Disable()
		{
			if (IsDisposed)
			{
				SLogger.LogWarning(SLogger.LogComponents.Map, () => "ChunkletGO " + Position + " was disposed");
				return;
			}

			// Clearing IsBuilding lets a later CheckChunkletToBuild start a new build.
			IsBuilding = false;
			if (ChunkletGO != null)
			{
				ChunkletGO.Disable();
			}
		}

		public void EnableRenderer(bool enable)
		{
			if (ChunkletGO != null)
			{
				ChunkletGO.EnableRenderer(enable);
			}

			// Sign texts follow the same enable flag as the mesh renderer.
			foreach (var textMeshGameObject in SignBlockText.Values)
			{
				textMeshGameObject.Enabled = enable;
			}
		}

		/// <summary>
		/// Repeat calls return early. Detaching the handler and nulling ChunkletGO makes
		/// IsMeshEmpty true afterwards.
		/// </summary>
		public void Dispose()
		{
			if (IsDisposed)
			{
				return;
			}
			IsBuilt = false;
			IsDisposed = true;

			SignBlockText.Clear();
			CauldronsInfos.Clear();
			NamedBlocks.Clear();

			if (ChunkletGO != null)
			{
				ChunkletGO.Destroy();
				ChunkletGO.EmptyMeshStateChanged -= ChunkletGOOnEmptyMeshStateChanged;
				ChunkletGO = null;
			}
		}

		public void Enable()
		{
			NearPlayer = true;
		}

		public void Hide()
		{
			// Clears NearPlayer first, so the visibility check runs before the game object is
			// disabled.
			NearPlayer = false;
			Disable();
		}

		public void SetChunkletGameObject(IChunkletGameObject chunkletGameObject)
		{
			// The empty-mesh handler is attached only when ChunkletGO was null beforehand.
			if (ChunkletGO == null)
			{
				chunkletGameObject.EmptyMeshStateChanged += ChunkletGOOnEmptyMeshStateChanged;
			}

			ChunkletGO = chunkletGameObject;
			// Receiving a game object ends the build started by CheckChunkletToBuild.
			IsBuilding = false;
		}

		/// <summary>
		/// Ignored when the chunklet is not near the player. It never downgrades PriorityDirty, but
		/// it does overwrite LightDirty. ChangeDirtyState is raised again even if the status was
		/// already Dirty.
		/// </summary>
		public void SetDirty()
		{
			if (IsDisposed)
			{
				SLogger.LogWarning(SLogger.LogComponents.Map, () => "ChunkletGO " + Position + " was disposed");
				return;
			}


			if (NearPlayer == false
				|| Dirty == DirtyStatus.PriorityDirty)
			{
				return;
			}

			Dirty = DirtyStatus.Dirty;
			OnChangeDirtyState();
		}

		public void SetLightDirty()
		{
			if (IsDisposed)
			{
				SLogger.LogWarning(SLogger.LogComponents.Map, () => "ChunkletGO " + Position + " was disposed");
				return;
			}

			// LightDirty is set only from None, so it never replaces a stronger status.
			if (Dirty != DirtyStatus.None
				|| NearPlayer == false)
			{
				return;
			}

			Dirty = DirtyStatus.LightDirty;
			OnChangeDirtyState();
		}

		public void SetMaterials(Material[] materials)
		{
			if (IsDisposed)
			{
				SLogger.LogWarning(SLogger.LogComponents.Map, () => "ChunkletGO " + Position + " was disposed");
				return;
			}

			// A non-empty mesh implies ChunkletGO is not null.
			if (IsMeshEmpty == false)
			{
				ChunkletGO.SetMaterials(materials);
			}
		}

		public void SetMesh(IMeshData meshData)
		{
			// If the game object rejects the mesh data, the chunklet is marked dirty to be
			// rebuilt, subject to SetDirty's conditions.
			if (!ChunkletGO.SetMesh(meshData))
			{
				SetDirty();
			}
		}

		public void SetPriorityDirty()
		{
			if (IsDisposed)
			{
				SLogger.LogWarning(SLogger.LogComponents.Map, () => "ChunkletGO " + Position + " was disposed");
				return;
			}

			if (NearPlayer == false
				|| Dirty == DirtyStatus.PriorityDirty)
			{
				return;
			}

			Dirty = DirtyStatus.PriorityDirty;
			OnChangeDirtyState();
		}

		private void ChunkletGOOnEmptyMeshStateChanged()
		{
			if (CheckIsVisibleStateChanged())
			{
				OnVisibleStateChanged();
			}
		}

		private bool CheckIsVisibleStateChanged()
		{
			// Visible means near the player and either having a non-empty mesh or containing only
			// empty blocks. Example: near the player, mesh empty and 4000 of 4096 blocks empty
			// gives false.
			var newState = NearPlayer && (IsMeshEmpty == false || IsAllBLocksEmpty);
			if (_currentVisibleState != newState)
			{
				_currentVisibleState = !_currentVisibleState;
				return true;
			}
			return false;
		}

		private void OnChangeDirtyState()
		{
			// The handler is copied to a local first, so the null check and the call use the same
			// delegate.
			var handler = ChangeDirtyState;
			if (handler != null)
			{
				handler(this);
			}
		}

		private void OnChunkletBuild(DirtyStatus status)
		{
			if (ChunkletBuild != null)
			{
				ChunkletBuild(status, this);
			}
		}

		private void OnVisibleStateChanged()
		{
			if (VisibleStateChanged != null)
			{
				VisibleStateChanged(Position, _currentVisibleState);
			}
		}

		public class CauldronInfo
		{
			public Color32 Color;
			public int Id;
			public int Metadata;

			public CauldronInfo(int id, int metadata, Color32 color)
			{
				Id = id;
				Metadata = metadata;
				Color = color;
			}
		}

		public static Vector3i ToChunkletPosition(Vector3i point)
		{
			return ToChunkletPosition(point.X, point.Y, point.Z);
		}

		/// <summary>
		/// The arithmetic shift floors negatives as well: 17 &gt;&gt; 4 = 1, and -1 &gt;&gt; 4 =
		/// -1, so world -1 lies in chunklet -1.
		/// </summary>
		public static Vector3i ToChunkletPosition(int pointX, int pointY, int pointZ)
		{
			var newX = pointX >> SizeXBits;
			var newY = pointY >> SizeYBits;
			var newZ = pointZ >> SizeZBits;
			return new Vector3i(newX, newY, newZ);
		}

		public static Vector3i ToLocalPosition(Vector3i point)
		{
			return ToLocalPosition(point.X, point.Y, point.Z);
		}

		public static Vector3i ToLocalPosition(int pointX, int pointY, int pointZ)
		{
			// Keeps the low 4 bits: 17 gives 1, and -1 gives 15, consistent with
			// ToChunkletPosition placing -1 in chunklet -1.
			var newX = pointX & 0xF;
			var newY = pointY & 0xF;
			var newZ = pointZ & 0xF;
			return new Vector3i(newX, newY, newZ);
		}

		/// <summary>
		/// Inverse of the two helpers above: chunklet 1 with local 1 gives 16 + 1 = 17.
		/// </summary>
		public static Vector3i ToWorldPosition(Vector3i chunkletPosition, Vector3i localPosition)
		{
			return new Vector3i(
				(chunkletPosition.X << SizeXBits) + localPosition.X,
				(chunkletPosition.Y << SizeYBits) + localPosition.Y,
				(chunkletPosition.Z << SizeZBits) + localPosition.Z
			);
		}

		/// <summary>
		/// Inclusive corners; chunklet (1,0,0) spans (16,0,0) to (31,15,15).
		/// </summary>
		public static Bounds3i ToChunkletBounds(Vector3i chunkletPosition)
		{
			return new Bounds3i(ToWorldPosition(chunkletPosition, Vector3i.Zero),
				ToWorldPosition(chunkletPosition, MaxPositionVector));
		}
	}
}
