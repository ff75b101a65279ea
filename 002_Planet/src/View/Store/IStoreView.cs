/*
 * Main store view. It adds a more-coins event and button state, a header widget, separate
 * transforms for store items and reward items, a settable scroll position, a store mode and a
 * scroll view top anchor.
 */
using System;
using Planet.Enums.View.Store;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Store
{
    public interface IStoreView : IStoreViewBase
    {
        event Action MoreCoinsButtonClicked;

        UIWidget HeaderWidget { get; }
        ITransform RewardStoreItemsTransform { get; }
        float ScrollPosition { get; set; }
        ITransform StoreItemsTransform { get; }

        void SetMoreCoinsButtonState(bool isEnabled);
        void SetScrollViewTopAnchor(UIWidget widget);
        void SetStoreMode(StoreType storeType);
        /// <summary>
        /// The remove-ads label flag and both pack costs are nullable, so callers can pass null for
        /// any of them. resetPosition is a separate plain flag.
        /// </summary>
        void Update(long coins, bool? showRemoveAdsWithAnyPurchaseLabel, bool resetPosition, long? packCost, long? packSeparateCost);
    }
}
