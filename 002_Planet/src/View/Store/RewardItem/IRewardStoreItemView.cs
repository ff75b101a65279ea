/*
 * Pooled reward entry created at runtime. Initialize places it under a parent with its reward
 * model, it exposes Height and StoreItem, and Clicked passes an IRewardStoreItem.
 */
using System;
using Planet.Model.Store;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector.Interface;

namespace Planet.View.Store.RewardItem
{
    public interface IRewardStoreItemView : IRuntimeInstantiatedItem, IPoolable
    {
        event Action<IRewardStoreItem> Clicked;

        int Height { get; }
        IRewardStoreItem StoreItem { get; }

        void Initialize(ITransform parent, IRewardStoreItem model);
    }
}
