using System;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Map
{
    // Основной интерфейс игрового объекта чанка или чанклета
    public interface IChunkletGameObject : IPoolable, IRuntimeInstantiatedItem
    {
        // Событие вызывается при удалении игрового объекта
        event Action<IChunkletGameObject> Dispose;

        // Событие вызывается при изменении состояния наличия геометрии у чанка или чанклета
        event Action EmptyMeshStateChanged;

        /// <summary>
        /// Reports which atlas types the object uses.
        /// </summary>
        AtlasType AtlasTypes { get; }
        bool IsActive { get; }

        // Возвращается true если у обьекта отсутствует геометрия
        bool IsEmpty { get; }

        // Меш игрового объекта
        Mesh Mesh { get; }

        /// <summary>
        /// Used together with the Dispose event, which hands the object to its listeners.
        /// </summary>
        void Destroy();

        // Выключить видимость игрового обьекта
        void Disable();

        // Включить/выключить отрисовку игрового обьекта
        void EnableRenderer(bool enable);

        // Инициализация игрового объекта
        void Init(IChunklet chunklet, string name);

        // Установка необходимых материалов для отрисовки игрового объекта
        void SetMaterials(Material[] materials);

        // Установка меша из меш дата
        bool SetMesh(IMeshData meshData);
    }
}
