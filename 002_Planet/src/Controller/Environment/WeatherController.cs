/*
 * Builds and animates rain and snow around the player, and keeps the on-screen weather in step
 * with the world weather state. Three events drive it: the time tick, player block moves and
 * precipitation height-map changes. On each of these it rebuilds the precipitation meshes, plays
 * or stops rain audio, or switches weather state. When the player's chunk cannot precipitate, a
 * non-clear world state is held in _worldWeatherState and flagged pending. The tick then applies
 * it once the player stands in a chunk that can precipitate. Mesh data is built into reusable
 * lists, then copied into three Mesh objects that are handed to the view.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Enums.Environment;
using Planet.Model.Environment;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View.Entity;
using Planet.View.Environment;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.Controller.Environment
{
	public class WeatherController : IWeatherController, IReleasable
	{
		#region [- CONST FIELDS -]

		private const int DefaultPrecipitationRadius = 5;

		public const float MinRainingTemperature = 0.15f;

		#endregion

		#region [- FIELDS -]

		private readonly List<int> _indRain = new List<int>(),
			_indSnow = new List<int>(),
			_indSplashRain = new List<int>();

		private readonly Mesh _meshRain = new Mesh(),
			_meshSnow = new Mesh();

		private readonly Vector3
			_offsetPosition = new Vector3(x: 0.5f, y: 0, z: 0.5f);

		/// <summary>
		/// Upright unit quad in the x-y plane, 1 wide and 1 tall with its base at y = 0; each
		/// column's copy is rotated toward the player and stretched to the column height.
		/// </summary>
		private readonly Vector3[] _precipitationVertices =
		{
			new Vector3(x: 0.5f, y: 0, z: 0),
			new Vector3(x: 0.5f, y: 1, z: 0),
			new Vector3(x: -0.5f, y: 1, z: 0),
			new Vector3(x: -0.5f, y: 0, z: 0)
		};

		private readonly List<Vector2> _rainUV = new List<Vector2>();
		private readonly List<Vector3> _rainVert = new List<Vector3>();

		private readonly IAudioController _audioController;
		private readonly IBlocksProcessService _blocksProcessService;

		private readonly List<Vector2> _snowUV = new List<Vector2>();
		private readonly List<Vector3> _snowVert = new List<Vector3>();
		private readonly IThreadController _threadController;

		private readonly IMap _map;

		private readonly Mesh _splashRainMesh = new Mesh();
		private readonly List<Vector3> _splashRainVert = new List<Vector3>();

		/// <summary>
		/// Flat unit square on the ground, used for rain splashes at the precipitation height; it
		/// is never rotated.
		/// </summary>
		private readonly Vector3[] _splashRainVertices =
		{
			new Vector3(x: 0.5f, y: 0, z: -0.5f),
			new Vector3(x: 0.5f, y: 0, z: 0.5f),
			new Vector3(x: -0.5f, y: 0, z: 0.5f),
			new Vector3(x: -0.5f, y: 0, z: -0.5f)
		};

		private readonly IToolsService _toolsService;
		private readonly IPlayerController _playerController;
		private readonly IOptions _options;
		private readonly IWeatherSettings _weatherSettings;
		/// <summary>
		/// Set while a non-clear world weather is waiting because the player's chunk cannot
		/// precipitate; TimeControllerOnTick consumes it.
		/// </summary>
		private bool _needToUpdateWeatherIfPossible;
		private int _precipitationRadius = DefaultPrecipitationRadius;
		private IWeatherView _weatherView;
		private protocol.pWeatherState _worldWeatherState;

		#endregion

		#region INIT

		public WeatherController(IWeatherView weatherView,
			IMap map,
			IThreadController threadController,
			IBlocksProcessService blocksProcessService,
			IPlayerController playerController,
			IToolsService toolsService,
			IAudioController audioController,
			IOptions options,
			IWeatherSettings weatherSettings)
		{
			_map = map;
			_weatherView = weatherView;
			_threadController = threadController;
			_playerController = playerController;
			_toolsService = toolsService;
			_blocksProcessService = blocksProcessService;
			_audioController = audioController;
			_options = options;
			_weatherSettings = weatherSettings;

			// These three subscriptions are the controller's only inputs besides the public
			// setters; Release removes each of them.
			_toolsService.TimeController.Tick += TimeControllerOnTick;
			_blocksProcessService.PrecipitationHeightMapChanged += OnPrecipitationHeightMapChanged;
			_playerController.TransformChanged += PlayerControllerOnTransformChanged;
		}

		#endregion

		#region [- PROPERTIES -]

		public protocol.pWeatherState CurrentWeatherState { get; private set; } = protocol.pWeatherState.CLEAR;

		#endregion

		#region [- EVENTS -]

		public event Action<protocol.pWeatherState> WeatherChanged;

		#endregion

		#region [- METHOD -]

		/// <summary>
		/// Unsubscribes from every event and hands the view back so the caller releases it;
		/// _weatherView is null afterwards.
		/// </summary>
		public IList<IReleasable> Release()
		{
			WeatherChanged = null;

			_blocksProcessService.PrecipitationHeightMapChanged -= OnPrecipitationHeightMapChanged;
			_playerController.TransformChanged -= PlayerControllerOnTransformChanged;

			_toolsService.TimeController.Tick -= TimeControllerOnTick;

			var releasables = new List<IReleasable>
			{
				_weatherView
			};
			_weatherView = null;
			return releasables;
		}

		public void SetActive(bool state)
		{
			_weatherView.SetActive(state);
		}

		/// <summary>
		/// SetChunkWeatherState runs first and may itself record a pending state; the world state
		/// is stored afterwards either way. A CLEAR world state also cancels any pending update.
		/// </summary>
		public void SetWorldWeatherState(protocol.pWeatherState weatherState)
		{
			SetChunkWeatherState(weatherState);

			if (weatherState == protocol.pWeatherState.CLEAR)
				_needToUpdateWeatherIfPossible = false;

			_worldWeatherState = weatherState;
		}

		private void OnPrecipitationHeightMapChanged()
		{
			if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
				return;

			// The rebuild is queued onto the main thread, because Unity Mesh objects must be used
			// there.
			_threadController.AddTaskToMainThread(() =>
			{
				UpdatePrecipitationMesh();
				PlayRainSound();
			}, false, Enums.Thread.TaskType.Default);
		}

		private void PlayerControllerOnTransformChanged(PlayerMove move)
		{
			// Only block-to-block moves matter, since the meshes are laid out per block column.
			if (!_playerController.Enabled || !move.ChangedBlock)
				return;

			// Entering a chunk that cannot precipitate switches to CLEAR at once and flags the
			// world weather for reapplying. CurrentWeatherState becomes CLEAR right after the fade
			// starts, so UpdatePrecipitationMesh returns early from then on.
			if (!_map.GetChunk(_playerController.ChunkPosition).CanPrecipitate)
			{
				if (CurrentWeatherState != protocol.pWeatherState.CLEAR)
				{
					SetChunkWeatherState(protocol.pWeatherState.CLEAR);
					CurrentWeatherState = protocol.pWeatherState.CLEAR;
					_needToUpdateWeatherIfPossible = true;
				}
				return;
			}

			if (!_needToUpdateWeatherIfPossible)
			{
				UpdatePrecipitationMesh();
				if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
					return;

				PlayRainSound();
			}
		}

		private void TimeControllerOnTick()
		{
			AnimationTextures();

			// Reapplies the stored world weather on the first tick after the player returns to a
			// chunk that can precipitate.
			if (_map.GetChunk(_playerController.ChunkPosition).CanPrecipitate && _needToUpdateWeatherIfPossible)
			{
				_needToUpdateWeatherIfPossible = false;
				SetChunkWeatherState(_worldWeatherState);
			}
		}

		private void AnimationTextures()
		{
			if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
				return;

			// Each snow quad has four UVs; vertices 0 and 1 take the right edge and 2 and 3 the
			// left. Every quad's u is recomputed from DayTicks times its column's random value,
			// with the quad's own x added, and the width uvOffset is kept. Each column therefore
			// drifts sideways at its own rate.
			if (_snowVert.Count > 0)
			{
				for (var i = 0; i < _snowUV.Count; i += 4)
				{
					if (i + 3 >= _snowUV.Count)
						break;

					var uvOffset = _snowUV[i].x - _snowUV[i + 2].x;
					var random = GetRandomValue((int) _snowVert[i].x, (int) _snowVert[i].z);
					var x = random * _toolsService.TimeController.DayTicks + _snowVert[i].x;

					_snowUV[i] = new Vector2(x + uvOffset, _snowUV[i].y);
					_snowUV[i + 1] = new Vector2(x + uvOffset, _snowUV[i + 1].y);
					_snowUV[i + 2] = new Vector2(x, _snowUV[i + 2].y);
					_snowUV[i + 3] = new Vector2(x, _snowUV[i + 3].y);
				}
				_meshSnow.uv = _snowUV.ToArray();
				// The snow texture offset wraps every 320 ticks (1 / 0.003125) and the rain offset
				// every 20 ticks (1 / 0.05).
				_weatherView.SnowTextureOffset = new Vector2(x: 0, MathU.Repeat(_toolsService.TimeController.DayTicks * 0.003125f, 1));
			}

			if (_rainVert.Count > 0)
			{
				_weatherView.RainTextureOffset = new Vector2(x: 0, MathU.Repeat(_toolsService.TimeController.DayTicks * 0.05f, 1));
			}
		}

		private void BuildPrecipitationMeshForBlock(Vector2i worldPosition)
		{
			var chunkPosition = Chunk.ToChunkPosition(worldPosition);
			var chunk = _map.GetChunk(chunkPosition);
			// Columns in missing, stub or disposed chunks get no geometry.
			if (chunk == null || chunk.IsStub || chunk.IsDisposed)
				return;

			var precipitationHeight = _map.GetPrecipitationHeight((Vector3i) worldPosition);
			var precipitation = _weatherSettings.GetPrecipitationTypeForBlock(chunk, precipitationHeight);

			// The sheet reaches 16 blocks above the higher of the ground and the player. With the
			// ground at 60 and the player at 64, maxHeight is 80, the quad is 20 tall and the UV
			// height is 0.25 × 20 = 5.
			var maxHeight = MathU.Max(precipitationHeight, _playerController.Position3I.Y) + 16;
			var pos = new Vector3(worldPosition.X, precipitationHeight, worldPosition.Z) + _offsetPosition;

			// Seeding the v offset from the column keeps the texture phase of each column the same
			// across rebuilds.
			var random = GetRandomValue(worldPosition.X, worldPosition.Z);
			var uvInfo = new Vector2(x: 0, y: random * 1500);
			var precipitationVerts = (Vector3[]) _precipitationVertices.Clone();

			// The quad faces the player, with its yaw snapped to 45° steps so that only eight
			// orientations occur.
			var rot = Quaternion.LookRotation(pos - _playerController.Position);
			rot = Quaternion.AngleAxis(MathU.RoundToInt(rot.eulerAngles.y / 45f) * 45, Vector3.up);

			// On a diagonal, x and z are pushed out to ±0.5 so the quad runs corner to corner
			// across the cell. The UV width of 1.41 matches that longer span.
			var isDiag = MathU.RoundToInt(rot.eulerAngles.y) % 90 != 0;
			var uvSize = new Vector2(isDiag ? 1.41f : 1f, 0.25f * (maxHeight - precipitationHeight));
			var uvRect = new Rect(uvInfo, uvSize);

			for (var i = 0; i < precipitationVerts.Length; i++)
			{
				precipitationVerts[i] = rot * precipitationVerts[i];
				precipitationVerts[i] = new Vector3(isDiag ? MathU.Sign(precipitationVerts[i].x) * 0.5f
						: precipitationVerts[i].x,
					precipitationVerts[i].y * (maxHeight - precipitationHeight),
					isDiag ? MathU.Sign(precipitationVerts[i].z) * 0.5f
						: precipitationVerts[i].z);
			}

			// Rain adds a ground splash quad as well as the falling sheet. The indices for each
			// quad are added before its vertices, so they use the vertex count from before the
			// append.
			switch (precipitation)
			{
				case WeatherType.Rain:
					BuildUtils.AddFaceIndices(_splashRainVert.Count, _indSplashRain);
					BuildUtils.AddVertices(_splashRainVert, _splashRainVertices, pos);

					BuildUtils.AddFaceIndices(_rainVert.Count, _indRain);
					BuildUtils.AddVertices(_rainVert, precipitationVerts, pos);
					BuildUtils.AddFaceUV(uvRect, _rainUV);
					break;
				case WeatherType.Snow:
					BuildUtils.AddFaceIndices(_snowVert.Count, _indSnow);
					BuildUtils.AddVertices(_snowVert, precipitationVerts, pos);

					// This is the first of the last four snow vertices, the quad just added. Its u
					// start uses the same formula as AnimationTextures, so the first animated
					// frame continues without a jump.
					var snowPos = _snowVert[_snowVert.Count - 4];
					random = GetRandomValue((int) snowPos.x, (int) snowPos.z);
					uvInfo = new Vector2(snowPos.x + _toolsService.TimeController.DayTicks * random, uvInfo.y);

					uvRect.position = uvInfo;

					BuildUtils.AddFaceUV(uvRect, _snowUV);
					break;
			}
		}

		private void CalculationPrecipitationMesh()
		{
			// The third-person camera at distance 3 widens the area to radius 10. That gives 21 ×
			// 21 − 1 = 440 columns, against 11 × 11 − 1 = 120 at the default radius of 5.
			_precipitationRadius = _options.EnableThirdPersonCamera &&
			                       _options.ThirdPersonCameraDistance == 3
				? 10
				: DefaultPrecipitationRadius;

			var minX = _playerController.Position3I.X - _precipitationRadius;
			var maxX = _playerController.Position3I.X + _precipitationRadius;

			var minZ = _playerController.Position3I.Z - _precipitationRadius;
			var maxZ = _playerController.Position3I.Z + _precipitationRadius;

			for (var x = minX; x <= maxX; x++)
			for (var z = minZ; z <= maxZ; z++)
			{
				// The player's own column is skipped, so no sheet is drawn through the camera
				// position.
				if (x == _playerController.Position3I.X && z == _playerController.Position3I.Z)
					continue;
				BuildPrecipitationMeshForBlock(new Vector2i(x, z));
			}
		}

		private void ClearMeshData()
		{
			_snowVert.Clear();
			_indSnow.Clear();
			_snowUV.Clear();

			_rainVert.Clear();
			_indRain.Clear();
			_rainUV.Clear();

			_splashRainVert.Clear();
			_indSplashRain.Clear();
		}

		/// <summary>
		/// Runs when the view's fade-out ends. The mesh is rebuilt while the state is still
		/// non-clear, because UpdatePrecipitationMesh does nothing once it is CLEAR.
		/// </summary>
		private void FadeOutComplete()
		{
			UpdatePrecipitationMesh();

			CurrentWeatherState = protocol.pWeatherState.CLEAR;

			_weatherView.SetWeatherState(CurrentWeatherState);
			OnWeatherChanged(CurrentWeatherState);

			_audioController.StopRain();
		}

		/// <summary>
		/// Deterministic per-column hash. num takes 4 bits (0..15); num &gt;&gt; 1 sets the
		/// magnitude, at most 7 × 0.000768125 ≈ 0.0054, and the low bit sets the sign. Integer
		/// multiplication wraps on overflow, so large coordinates still give a value.
		/// </summary>
		private float GetRandomValue(int x, int z)
		{
			var seed = x * 3129871 ^ z * 116129781;
			seed = seed * seed * 42317861 + seed * 11;
			var num = 15 & seed >> 16;
			return MathU.Repeat((num >> 1) * 0.000768125f, 1) * ((num & 1) == 1 ? 1 : -1);
		}

		private void OnWeatherChanged(protocol.pWeatherState weatherState)
		{
			WeatherChanged?.Invoke(weatherState);
		}

		/// <summary>
		/// Finds the rain column within the precipitation radius that is nearest the player's head,
		/// measured by squared distance. The sound plays at that column's precipitation height, and
		/// rain stops if no column is raining.
		/// </summary>
		private void PlayRainSound()
		{
			var min = _playerController.HeadPosition3I;
			var distanceMin = int.MaxValue;

			var minX = _playerController.Position3I.X - _precipitationRadius;
			var maxX = _playerController.Position3I.X + _precipitationRadius;

			var minZ = _playerController.Position3I.Z - _precipitationRadius;
			var maxZ = _playerController.Position3I.Z + _precipitationRadius;

			for (var x = minX; x <= maxX; x++)
			for (var z = minZ; z <= maxZ; z++)
			{
				var pos = new Vector3i(x, _playerController.HeadPosition3I.Y, z);
				var chunk = _map.GetChunk(Chunk.ToChunkPosition(pos));
				var precipitationHeight = _map.GetPrecipitationHeight(pos);
				pos = new Vector3i(x, precipitationHeight, z);
				var weatherType = _weatherSettings.GetPrecipitationTypeForBlock(chunk, precipitationHeight);
				if (weatherType != WeatherType.Rain) continue;

				var distance = Vector3i.DistanceSquared(_playerController.HeadPosition3I, pos);
				if (distance >= distanceMin) continue;

				distanceMin = distance;
				min = pos;
			}

			if (distanceMin < int.MaxValue)
				_audioController.PlayRain(min);
			else
				_audioController.StopRain();
		}

		private void SetChunkWeatherState(protocol.pWeatherState newWeatherState)
		{
			// Entering a non-clear state while in a chunk that cannot precipitate is deferred, not
			// shown.
			if (!_map.GetChunk(_playerController.ChunkPosition).CanPrecipitate &&
			    newWeatherState != protocol.pWeatherState.CLEAR)
			{
				_worldWeatherState = newWeatherState;
				_needToUpdateWeatherIfPossible = true;
				return;
			}

			// Going from weather to CLEAR fades out first; FadeOutComplete finishes the switch.
			// Any other change applies at once, with a fade-in and rain sound only when leaving
			// CLEAR.
			if (CurrentWeatherState != protocol.pWeatherState.CLEAR &&
			    newWeatherState == protocol.pWeatherState.CLEAR)
			{
				_weatherView.FadeOut(FadeOutComplete);
			}
			else
			{
				if (CurrentWeatherState == protocol.pWeatherState.CLEAR &&
				    newWeatherState != protocol.pWeatherState.CLEAR)
				{
					PlayRainSound();
					_weatherView.FadeIn();
				}
				CurrentWeatherState = newWeatherState;
				UpdatePrecipitationMesh();
				_weatherView.SetWeatherState(CurrentWeatherState);
				OnWeatherChanged(CurrentWeatherState);
			}
		}

		/// <summary>
		/// Rebuilds all three meshes from scratch around the player's current position. The lists
		/// are cleared first, so geometry from the previous position never piles up.
		/// </summary>
		private void UpdatePrecipitationMesh()
		{
			if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
				return;

			ClearMeshData();
			CalculationPrecipitationMesh();

			UpdateSnowMesh();
			UpdateRainMesh();
			UpdateSplashRainMesh();
		}

		private void UpdateRainMesh()
		{
			if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
				return;

			_meshRain.Clear();
			_meshRain.vertices = _rainVert.ToArray();
			_meshRain.triangles = _indRain.ToArray();
			_meshRain.uv = _rainUV.ToArray();

			_weatherView.SetPrecipitationMesh(_meshRain, WeatherType.Rain);
		}

		private void UpdateSnowMesh()
		{
			if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
				return;

			_meshSnow.Clear();
			_meshSnow.vertices = _snowVert.ToArray();
			_meshSnow.triangles = _indSnow.ToArray();
			_meshSnow.uv = _snowUV.ToArray();

			_weatherView.SetPrecipitationMesh(_meshSnow, WeatherType.Snow);
		}

		private void UpdateSplashRainMesh()
		{
			if (CurrentWeatherState == protocol.pWeatherState.CLEAR)
				return;

			_splashRainMesh.Clear();
			_splashRainMesh.vertices = _splashRainVert.ToArray();
			_splashRainMesh.triangles = _indSplashRain.ToArray();

			_weatherView.SetSplashRainMesh(_splashRainMesh);
		}

		#endregion
	}
}
