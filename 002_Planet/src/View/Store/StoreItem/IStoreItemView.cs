/*
 * Pooled store entry created at runtime. Initialize takes an order index, a parent and a model;
 * purchasedAmount and count default to -1 and the skin texture to null. Selected is settable, and
 * Clicked passes an IStoreItem.
 */
using System;
using Planet.Model.Store;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Store.StoreItem
{
    public interface IStoreItemView : IPoolable, IRuntimeInstantiatedItem
    {
        event Action<IStoreItem> Clicked;

        bool Selected { get; set; }
        IStoreItem StoreItem { get; }

        void Initialize(int orderIndex, ITransform parent, IStoreItem model, int purchasedAmount = -1, int count = -1, Texture skinTexture = null);
    }
}
