/*
 * A TNT item entity that adds nothing to MapEntity beyond its type.
 */
using Planet.CodeElements;
using Planet.Model.Map;
using UnityEngine;

namespace Planet.Model.Entity
{
    [DbSerializable]
    public class TNTItem : MapEntity, ITNTItem
    {
        public TNTItem(IMap map) : base(map)
        {
        }
    }
}
