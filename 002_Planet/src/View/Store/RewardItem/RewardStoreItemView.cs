/*
 * Pooled list entry for a reward in the store. Initialize fills the name, icon and revenue from
 * the model, and a click on its button raises Clicked with that model. The pool callbacks toggle
 * visibility, and returning the item to the pool clears all Clicked subscribers so a reused entry
 * does not call handlers from its previous use.
 */
using Planet.Model.Store;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.Shared;
using System;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Store.RewardItem
{
    internal class RewardStoreItemView : RuntimeInstantiatedItem, IRewardStoreItemView
    {
        /// <summary>
        /// Has no default delegate, so it is null until something subscribes and again after
        /// OnPutToPool, and OnClicked raises it with a null check.
        /// </summary>
        public event Action<IRewardStoreItem> Clicked;

        public IRewardStoreItem StoreItem { get; private set; }

        /// <summary>
        /// Taken from the background sprite's height.
        /// </summary>
        public int Height
        {
            get { return _background.height; }
        }

        [Specify]
        private UISprite _background;
        [Specify]
        private UIButtonAdv _button;
        [Specify("Background/Icon")]
        private UISprite _icon;
        [Specify("NameLabel")]
        private UILabel _nameLabel;
        [Specify("Revenue/Label")]
        private UILabel _revenueLabel;

        public RewardStoreItemView([Resource("Prefabs/View/Store/RewardStoreItem")] TestableGameObject obj)
            : base(obj)
        {
            _button.Clicked += ButtonOnClicked;
        }

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public void OnPutToPool()
        {
            Clicked = null;
            Enabled = false;
        }

        public void Initialize(ITransform parent, IRewardStoreItem model)
        {
            // The model Id in string form is passed to the base Initialize together with the
            // parent.
            Initialize(parent, model.Id.ToString());

            _nameLabel.text = model.Name;
            StoreItem = model;
            _icon.spriteName = model.Sprite;
            _revenueLabel.text = model.RevenueAmount.ToString();
        }

        private void ButtonOnClicked()
        {
            OnClicked();
        }

        /// <summary>
        /// Virtual so subclasses can change what a click does, while ButtonOnClicked only forwards
        /// here.
        /// </summary>
        protected virtual void OnClicked()
        {
            Clicked?.Invoke(StoreItem);
        }
    }
}
