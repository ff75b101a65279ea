/*
 * Keeps up to 14 clouds on a fixed-height plane around the player's horizontal position.
 * BuildClouds queues a main-thread task: the first run places clouds at random grid nodes, and
 * later runs rebuild every existing cloud where it stands. Update moves the clouds along x. Any
 * cloud whose offset from the player leaves the sky rectangle is rebuilt near the opposite edge.
 * All clouds share one material, so Color tints every cloud at once, and Release destroys the
 * clouds and then the parent object.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Atlas;
using Planet.Model.Environment;
using Planet.Tools;
using Planet.View.Environment;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
    /// <summary>
    /// Контроллер всех облаков на небе
    /// </summary>
    public class CloudsController : TestableComponent, ICloudsController
    {
        // Настройки облаков
        private const int HalfSkySize = SkySize / 2;
        /// <summary>
        /// Cloud sizes are drawn between MinCloudSize and MaxCloudSize. MaxCloudSize is also the
        /// spacing of the starting grid, so a 540-wide sky gives 6 by 6 = 36 nodes, and MaxClouds
        /// of them are used.
        /// </summary>
        private const int MaxCloudSize = 90;
        private const int MaxClouds = 14;
        private const int MinCloudSize = 30;
        private const int SkySize = 540;
        private const float CloudAlpha = 0.75f;
        private const int CloudsHeight = 127;
        private const float CloudsSpeed = 0.5f;
        private const float Density = 0.5f;
        private const float FogScale = 0.5f;
        /// <summary>
        /// Added to CloudsHeight in the constructor, so the cloud plane sits just above the
        /// whole-number height of 127.
        /// </summary>
        private const float ZFightingOffset = 1e-3f;
        private readonly IAtlas _cloudAtlas;
        private readonly Material _cloudMaterial;
        private readonly IEnvironmentGameObjectFactory _environmentGameObjectFactory;
        private readonly IUnityEventService _eventService;
        private readonly IPlayerController _playerController;
        /// <summary>
        /// Offsets from the sky center must stay inside this rectangle. It is slightly wider than
        /// ±HalfSkySize (±270), so grid nodes on the -270 edge count as inside.
        /// </summary>
        private readonly Rect _skyRect;
        private readonly Shader _sunLightShader;
        private readonly IThreadController _threadController;
        /// <summary> Цвет облаков </summary>
        private Color _color = Color.white;
        /// <summary>
        /// Holds MaxClouds slots. It stays null until the first build task runs, and a slot whose
        /// build failed stays null.
        /// </summary>
        private ICloudGameObject[] _clouds;
        private bool _isActive;
        /// <summary>
        /// The player position with y zeroed, refreshed before every build and every move. A
        /// cloud's local position is this value plus its x/z offset.
        /// </summary>
        private Vector3 _skyCenter;
        /// <summary>
        /// Passed to the factory for every cloud built; only BuildClouds changes it.
        /// </summary>
        private bool _volumetricClouds;

        public CloudsController(
            [Specify(Path = "ActiveGameObject/Clouds")] TestableGameObject obj,
            IEnvironmentGameObjectFactory environmentGameObjectFactory,
            IPlayerController playerController,
            IThreadController threadController)
            : base(obj)
        {
            float skyRectHalfSize = 272.7f;
            _skyRect = Rect.MinMaxRect(
                -skyRectHalfSize,
                -skyRectHalfSize,
                skyRectHalfSize,
                skyRectHalfSize);

            // Размещаем центр на 127 метрах высоты
            obj.Transform.Position = Vector3.up * (CloudsHeight + ZFightingOffset);

            // Создаем облачный атлас
            _environmentGameObjectFactory = environmentGameObjectFactory;
            _playerController = playerController;
            _threadController = threadController;
            // Every cloud is built with the atlas that wraps this single material, so the fog
            // scale and color set on it apply to all clouds.
            _cloudMaterial = new Material(Shader.Find("Custom/Cloud"));
            _cloudAtlas = new Atlas(AtlasType.None, new[] { _cloudMaterial });            
            _cloudMaterial.SetFloat("_FogScale", FogScale);
        }

        /// <summary>
        /// Устанавливает базовый цвет для всех облаков
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                // Alpha is always replaced, whatever the caller passes; for example, white becomes
                // (1, 1, 1, 0.75).
                _color.a = CloudAlpha;
                if (!_isActive) return; //Prefabs don't change their settings
                // While the controller is inactive the color is only stored. The material picks it
                // up on the next assignment made while active; SetActive does not reapply it.
                _cloudMaterial.SetColor("_Color", _color);
            }
        }

        /// <summary>
        /// Строит облака
        /// </summary>
        public void BuildClouds(bool fancyGraphics)
        {
            // Stored before the task is queued, so a queued task builds with the flag from the
            // latest call.
            _volumetricClouds = fancyGraphics;
            Action buildClouds = () =>
            {
                UpdateSkyCenter();
                // The first run fills the slots from random grid nodes. Any later run rebuilds
                // each live cloud at its current offset, which is how a change to the volumetric
                // flag reaches clouds that already exist.
                if (_clouds == null)
                {
                    _clouds = new ICloudGameObject[MaxClouds];
                    var cloudPositions = GetCloudPositions();
                    var counter = 0;
                    foreach (Vector2 pos in cloudPositions)
                    {
                        Vector2 p = pos;
                        if (!_skyRect.Contains(p))
                            p = CalculateNewCloudPosition(p);
                        ICloudGameObject cloud = BuildCloud(p);
                        // A failed build leaves the slot null, and Update, later builds and Release
                        // skip that slot.
                        if (cloud != null)
                            _clouds[counter] = cloud;
                        // The counter advances even when a build fails, so slot i always belongs
                        // to the i-th position drawn.
                        counter++;
                    }
                }
                else
                {
                    for (int i = 0; i < _clouds.Length; i++)
                    {
                        ICloudGameObject cloud = _clouds[i];
                        if (cloud == null) continue;
                        // The offset is measured from the freshly updated center. If the player
                        // has moved far, the cloud is wrapped back inside before it is rebuilt.
                        Vector3 localPosition = cloud.LocalPosition - _skyCenter;
                        var localPosition2 = new Vector2(localPosition.x, localPosition.z);
                        if (!_skyRect.Contains(localPosition2))
                            localPosition2 = CalculateNewCloudPosition(localPosition2);
                        ICloudGameObject newCloud = BuildCloud(localPosition2);
                        if (newCloud != null)
                        {
                            // The old cloud is destroyed only once its replacement exists; if the
                            // build fails, the old cloud stays in its slot.
                            cloud.Destroy();
                            _clouds[i] = newCloud;
                        }
                    }
                }
            };
            // The work is deferred to the main thread, so the clouds exist only after this task
            // runs, and Update sees null slots until then.
            _threadController.AddTaskToMainThread(buildClouds, false, TaskType.Default);
        }

        /// <summary>
        /// Устанавливает активность объекта
        /// </summary>
        public void SetActive(bool state)
        {
            _isActive = state;
            Obj.SetActive(state);
        }

        public void Update()
        {
            // Если объект выкл - то нет нужды делать перемещение облаков
            if (!Enabled || !_isActive || _clouds == null) return;
            UpdateSkyCenter();
            for (int i = 0; i < _clouds.Length; i++)
                if (_clouds[i] != null)
                    _clouds[i].Translate(CloudsSpeed*Time.smoothDeltaTime, 0, 0);

            for (int i = 0; i < _clouds.Length; i++)
            {
                ICloudGameObject cloud = _clouds[i];
                if (cloud == null) continue;
                Vector3 localPosition = cloud.LocalPosition - _skyCenter;
                var localPosition2 = new Vector2(localPosition.x, localPosition.z);

                // A cloud that leaves the rectangle is replaced by a new cloud of a fresh random
                // size at the wrapped offset; for example, an x offset of 300 becomes -240.
                if (!_skyRect.Contains(localPosition2))
                {
                    ICloudGameObject newCloud = BuildCloud(CalculateNewCloudPosition(localPosition2));
                    if (newCloud != null)
                    {
                        cloud.Destroy();
                        _clouds[i] = newCloud;
                    }
                }
            }
        }

        public IList<IReleasable> Release()
        {
            // Cleared first so that Update returns early from now on.
            Enabled = false;
            for (int i = 0; i < _clouds.Length; i++)
                if (_clouds[i] != null)
                    _clouds[i].Destroy();
            Obj.Destroy();
            // Nothing is handed back to the caller for further release.
            return null;
        }

        private ICloudGameObject BuildCloud(Vector2 localPosition)
        {
            // Callers wrap positions beforehand. An out-of-sky position is only logged, and the
            // cloud is still placed there.
            if (!_skyRect.Contains(localPosition))
                SLogger.LogError(SLogger.LogComponents.Map, "Position out of the sky", false);

            // Выбираем рандомный размер
            int size = NGUITools.RandomRange(MinCloudSize, MaxCloudSize);
            // Получаем облако нужного размера
            ICloudGameObject cloud = _environmentGameObjectFactory.GetCloud(size, Density, _cloudAtlas, _volumetricClouds);
            // The factory may return null. The callers then keep the slot empty or keep the old
            // cloud.
            if (cloud != null)
                // Задаем локальную позицию облака
                cloud.LocalPosition = _skyCenter + new Vector3(localPosition.x, 0, localPosition.y);
            return cloud;
        }

        private Vector2 CalculateNewCloudPosition(Vector2 position)
        {
            Vector2 result;
            // Each axis is wrapped on its own, so a cloud past a corner moves back on both axes.
            result.x = RepeatPosition(position.x);
            result.y = RepeatPosition(position.y);
            return result;
        }

        /// <summary>
        /// Возвращает случайные позиции облаков из узлов сетки, покрывающей небо
        /// </summary>
        private static IEnumerable<Vector2> GetCloudPositions()
        {
            var positions = new List<Vector2>();
            // Both x and y take the values -270, -180, -90, 0, 90 and 180, which gives 36 nodes.
            for (int x = -HalfSkySize; x < HalfSkySize; x += MaxCloudSize)
                for (int y = -HalfSkySize; y < HalfSkySize; y += MaxCloudSize)
                    positions.Add(new Vector2(x, y));

            for (int i = 0; i < MaxClouds; i++)
            {
                // Guards a grid with fewer nodes than MaxClouds. The loop stops early and leaves
                // the trailing slots null.
                if (positions.Count == 0)
                    yield break;

                // Drawing without replacement keeps two clouds from starting on the same node.
                int ind = UnityEngine.Random.Range(0, positions.Count);
                Vector2 pos = positions[ind];
                positions.RemoveAt(ind);
                yield return pos;
            }
        }

        /// <summary>
        /// Ограничивает координату координатами неба
        /// </summary>
        private float RepeatPosition(float pos)
        {
            // Works on the distance past the edge and keeps the sign. For 300: 300 - 270 = 30,
            // Repeat(30, 540) = 30, and 1 * (30 - 270) = -240. For -280: 280 - 270 = 10, and -1 *
            // (10 - 270) = 260. A coordinate just past one edge reappears just inside the opposite
            // edge.
            float sign = UnityEngine.MathU.Sign(pos);

            // Считаем, что центром неба является ноль
            pos = UnityEngine.MathU.Abs(pos) - HalfSkySize;
            pos = UnityEngine.MathU.Repeat(pos, SkySize);
            pos = sign * (pos - HalfSkySize);

            return pos;
        }

        private void UpdateSkyCenter()
        {
            _skyCenter = _playerController.Position;
            // Zeroing y means only the player's horizontal movement shifts the sky; the height
            // comes from the parent object placed at CloudsHeight.
            _skyCenter.y = 0;
        }

    }
}
