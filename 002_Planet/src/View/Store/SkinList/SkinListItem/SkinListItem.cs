/*
 * Player icon tile in the skin list that also shows the skin's name, price and a selection marker,
 * and exposes its background widget and width for layout. Initialize names the tile from the model
 * Id and sets the labels and the stored Model. It then hands the skin texture to the PlayerIcon
 * base.
 */
using Planet.Model.Store;
using Planet.View.Entity;
using Planet.View.Shared.PlayerIcon;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Store.SkinList.SkinListItem
{
    internal class SkinListItem : PlayerIcon, ISkinListItem
    {
        public SkinListItem([Resource("Prefabs/View/Store/SkinList/SkinListItem")] TestableGameObject obj, IPlayerBody playerBody)
            : base(obj, playerBody)
        {
        }

        public IProductStoreItem Model { get; private set; }

        [Specify]
        private UISprite _background;
        [Specify("CoinIcon")]
        private UISprite _coinIcon;
        [Specify("NameLabel")]
        private UILabel _nameLabel;
        [Specify("PriceLabel")]
        private UILabel _priceLabel;
        [Specify("Selection")]
        private UISprite _selection;

        /// <summary>
        /// The getter reads the model, while the setter only hides the coin icon and price label
        /// when true and shows them when false.
        /// </summary>
        public bool Purchased
        {
            get { return Model.Purchased; }
            set { _coinIcon.enabled = _priceLabel.enabled = !value; }
        }

        public bool Selected
        {
            // Selection state is the visibility of the selection sprite itself, with no separate
            // field.
            get { return _selection.enabled; }
            set { _selection.enabled = value; }
        }

        public UIWidget Widget
        {
            get { return _background; }
        }

        public int Width
        {
            get { return _background.width; }
        }

        public void Initialize(ITransform parent, Texture skinTexture, IProductStoreItem model)
        {
            Initialize(parent, model.Id.ToString());

            // Relies only on the setter's visual effect, so it works before Model is assigned
            // below.
            Purchased = model.Purchased;

            _nameLabel.text = model.Name;
            _priceLabel.text = model.PriceString;
            Model = model;

            Initialize(skinTexture);
        }
    }
}
