/*
 * Base of all store entries, holding the Id, revenue amount, name and sprite that every kind of
 * entry shares.
 */
using Planet.Enums.Store;

namespace Planet.Model.Store
{
    internal abstract class StoreItem : IStoreItem
    {
        public long Id { get; private set; }
        public string Name { get; protected set; }

        public abstract string PriceString { get; }

        public long RevenueAmount { get; private set; }
        public string Sprite { get; protected set; }

        public abstract StoreItemType StoreItemType { get; }

        /// <summary>
        /// Equality and the hash code use only Id, so entries of different subclasses with the same
        /// Id are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherStoreItem = obj as StoreItem;
            if(otherStoreItem != null) return Id.Equals(otherStoreItem.Id);

            return false;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public abstract void SetName();

        /// <summary>
        /// SetName runs last, so a subclass must set every field its SetName reads before it calls
        /// this.
        /// </summary>
        protected void Initialize(long id, long revenueAmount)
        {
            Id = id;
            RevenueAmount = revenueAmount;

            SetName();
        }
    }
}
