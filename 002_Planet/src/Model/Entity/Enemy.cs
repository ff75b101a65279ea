using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Network.Multiplayer;
using BlockMaterial = Planet.Model.Map.Block.Material.BlockMaterial;

namespace Planet.Model.Entity
{
    /// <summary>
    /// Another player as this client sees it: a 1.8 × 0.6 body whose name, skin, held item and
    /// armour come from its EnemyInfo.
    /// </summary>
    public class Enemy : LivingMapEntity, IEnemy
    {
        /// <summary>
        /// Eyes sit at 0.9 of the body height.
        /// </summary>
        private const float EyeHeightFactor = 0.9f;

        public Enemy(IMap map) : base(map)
        {
        }

        public protocol.pItem CurrentItem
        {
            // Before Initialize, Info is null: the getter returns null and the setter does
            // nothing.
            get { return Info?.Item; }
            set
            {
                if (Info != null)
                    Info.Item = value;
            }
        }

        public EnemyInfo Info { get; private set; }

        public bool IsElytraActivated { get; set; }

        /// <summary>
        /// Elytra (item 443) worn in the chest plate slot.
        /// </summary>
        public bool IsEquipElytra
        {
            get
            {
                var armor = Info?.Armor;
                var slot = (int) ArmorType.ChestPlate;
                // The checks run in order so the ChestPlate index is read only when the list is
                // long enough and the slot holds an item.
                if (armor == null || armor.Count <= slot || armor[slot] == null || armor[slot].item == null)
                    return false;
                return armor[slot].item.type == ItemsEnum.Elytra;
            }
        }

        public bool IsFriend => Info != null && Info.IsFriend;

        public bool IsHeadInWater
        {
            get
            {
                // Only the height uses eye level. With Position.y 64.3 and a height of 1.8: 64.3 +
                // 1.62 = 65.92, floored to row 65. X and Z are the entity's own block.
                var eyeY = UnityEngine.Mathf.FloorToInt(Position.y + Height * EyeHeightFactor);
                return Map.GetBlockMaterial(Position3I.X, eyeY, Position3I.Z) == BlockMaterial.Water;
            }
        }

        public bool IsSneaking { get; set; }

        public string Name => Info?.Name;

        public long SkinId
        {
            // -1 while no EnemyInfo is set.
            get { return Info?.SkinId ?? -1; }
            set
            {
                if (Info != null)
                    Info.SkinId = value;
            }
        }

        public void Initialize(EnemyInfo info)
        {
            Info = info;
            // Info must not be null here, because its Id is read at once.
            Id = info.Id;
            Dead = info.Alive == false;
            // Resets both flags, so an instance initialised again does not keep the previous
            // player's state.
            IsElytraActivated = false;
            IsSneaking = false;
        }
    }
}
