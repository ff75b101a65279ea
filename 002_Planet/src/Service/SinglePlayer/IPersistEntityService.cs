/*
 * Declares entity persistence: LoadEntity fills an entity from its NbtCompound using a survival
 * flag, and SaveEntities takes a chunk position and a list of NbtTag, the same shape as
 * INbtFileService.EntitySaving.
 */
using System.Collections.Generic;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Map;
using Zenjector.Interface;
using LibNbt.Tags;

namespace Planet.Service.Singleplayer
{
    public interface IPersistEntityService : IReleasable
    {
        void LoadEntity(ISingleplayerEntity singleplayerEntity, NbtCompound entityTag, bool isSurvival);
        void SaveEntities(Vector2i position, List<NbtTag> entitiesList);
    }
}
