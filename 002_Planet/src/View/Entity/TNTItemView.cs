/*
 * Shows a TNT entity as a single TNT block mesh, built at runtime by the block builder. The mesh
 * blinks by swapping between a white texture and the TNT texture through delayed actions that
 * reschedule each other. Initialize builds the mesh, stores its baked vertex colours for later
 * tinting and starts the blink loop. The loop keeps going while the animated child object exists.
 */
using Planet.Controller;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Builder;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using pMapEntity = protocol.pMapEntity;

namespace Planet.View.Entity
{
	public class TNTItemView : MapEntityView, ITNTItemView
	{
		/// <summary>
		/// Milliseconds the TNT texture stays visible before white returns; white itself lasts 100
		/// ms, so one blink cycle takes 600 ms.
		/// </summary>
		private const int BlinkAnimationTimeMs = 500;
		private readonly IBlockBuilder _blockBuilder;
		private readonly IBlockSet _blockSet;
		private readonly IDelayedStartLauncher _delayedStartLauncher;
		private readonly IMap _map;
		private readonly Texture _whiteTexture;
		private Color32[] _baseLighting;
		private Texture _tntTexture;

		[Specify("AnimationOffset/Model")]
		private MeshFilter _modelFilter;
		[Specify("AnimationOffset/Model")]
		private MeshRenderer _modelRenderer;
		[Specify("AnimationOffset")]
		private GameObject _gameObject;
		[Specify("AnimationOffset")]
		private TweenPosition _tween;		
		[Specify("AnimationOffset/Model")]
		private VisibilityChecker _visibilityChecker;

		public TNTItemView(
			[Zenjector.Module.Resource("Prefabs/Entity/TNTItem", Name = "TNT", ScenePath = "Entities/TNTs")] TestableGameObject obj,
			IDelayedStartLauncher delayedStartLauncher,
			ITNTItem modelEntity,
			IUnityEventService unityEventService,
			IBlockBuilder blockBuilder,
			IBlockSet blockSet,
			IMap map,
			IEntityMovementInterpolator movementInterpolator) :
			base(obj, modelEntity, unityEventService, movementInterpolator)
		{
			_blockSet = blockSet;
			_blockBuilder = blockBuilder;
			_map = map;
			_whiteTexture = Resources.Load<Texture>("Images/White");
			_delayedStartLauncher = delayedStartLauncher;

			// The handlers come from the base view. They are subscribed at construction, so they
			// are active before Initialize.
			_visibilityChecker.Visible += VisibilityCheckerOnVisible;
			_visibilityChecker.Invisible += VisibilityCheckerOnInvisible;
		}

		public override void SetColor(Color color)
		{
			if (IsInitialized)
			{
				// Tints from the stored baked colours rather than the mesh's current ones, so
				// repeated calls do not compound the tint.
				var colorArray = new Color32[_baseLighting.Length];

				for (var i = 0; i < colorArray.Length; i++)
					colorArray[i] = (Color32)((Color)_baseLighting[i] * color);

				_modelFilter.sharedMesh.colors32 = colorArray;
			}
		}

		public override void Initialize(pMapEntity mapEntity)
		{
			// A second call logs an error and leaves the existing mesh untouched.
			if (IsInitialized)
			{
				SLogger.LogError(SLogger.LogComponents.Mobs, "Double initia");
				return;
			}
			
			base.Initialize(mapEntity);
					
			var worldPos = Chunk.ToWorldPosition(mapEntity.position);
			var pos = Vector3i.Unity2MapPosition(worldPos);
			var block = _blockSet[46]; //TNT block (Гарантируется заранее, что он есть в массиве)
			var data = new BlockData(block)
			{
				FacesMask = 0x3F //Все сразу
			};
			// The bob tween runs only when the block above is missing, has id 0 or is not solid.
			var block2 = _map.GetBlock(pos.X, pos.Y + 1, pos.Z);
			if (block2 == null || block2.Id == 0 || !block2.IsSolid)
			{
				_tween.enabled = true;
			}

			IMeshData meshData = new MeshData();
			// Sized for the six faces of a cube, with four corners each.
			var itemsCountPerDataArray = 6 * 4;
			meshData.Initialize(itemsCountPerDataArray, 0);
			_blockBuilder.Build(Vector3i.Zero, pos, meshData, false, data, block);

			
			var mesh = new Mesh();
			meshData.ToMesh(mesh, _modelRenderer);
			_modelFilter.sharedMesh = mesh;
			// The built vertex lighting is kept as the base that SetColor multiplies.
			_baseLighting = mesh.colors32;
			// The TNT texture is saved before the first swap to white overwrites it.
			_tntTexture = _modelRenderer.material.mainTexture;
			// Starts the blink loop: white for 100 ms, then TNT for 500 ms, repeated.
			SetWhiteTexture();
			
			IsInitialized = true;
			Enabled = false;
		}
		
		protected void SetTNTTexture()
		{
			if (_gameObject != null)
			{
				_delayedStartLauncher.PerformAction(SetWhiteTexture, BlinkAnimationTimeMs);
				// Restores the TNT texture, and SetColor(Color.white) puts back the baked lighting
				// unchanged.
				_modelRenderer.material.mainTexture = _tntTexture;
				SetColor(Color.white);
			}
		}

		protected void SetWhiteTexture()
		{
			// Once the child object is gone, neither half of the loop schedules the other, so
			// blinking stops.
			if (_gameObject != null)
			{
				var colorArray = new Color32[_baseLighting.Length];

				for (var i = 0; i < colorArray.Length; i++)
					colorArray[i] = (Color32)Color.white;

				_modelRenderer.material.mainTexture = _whiteTexture;
				_modelFilter.sharedMesh.colors32 = colorArray;
				_delayedStartLauncher.PerformAction(SetTNTTexture, 100);
			}
		}
	}
}
