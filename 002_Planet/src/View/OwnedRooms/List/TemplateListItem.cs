using System;
using Planet.View.Game.Shared;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.OwnedRooms.List
{
    /// <summary>
    /// Tile of a map template in the room creation view: the template's picture, named after the
    /// template, and its name. Pooled.
    /// </summary>
    internal class TemplateListItem : RuntimeInstantiatedItem, ITemplateListItem
    {
        [Specify]
        private UIWidget _widget;

        [Specify("Picture")]
        private UISprite _picture;

        [Specify("Name")]
        private UILabel _nameLabel;

        [Specify("Selection")]
        private UISprite _selection;

        public TemplateListItem([Resource("Prefabs/View/OwnedRooms/TemplateListItem", ScenePath = "PoolableObject")] TestableGameObject obj)
            : base(obj)
        {
            // Subscribed once for the item's life; pooling clears Clicked rather than this
            // listener, so a reused item does not call old handlers.
            UIEventListener.Get(_widget.gameObject).onClick += go => Clicked?.Invoke();
            _selection.enabled = false;
        }

        public event Action Clicked;

        public string Name { get; private set; }

        public UIWidget Widget => _widget;

        public void Initialize(ITransform parent, pMapTemplate spriteName)
        {
            // The object is named "Template" plus the id, e.g. Template7 for id 7; the picture
            // sprite must bear the template's name.
            Initialize(parent, "Template" + spriteName.id);
            Name = spriteName.name;
            _nameLabel.text = spriteName.name;
            _picture.spriteName = spriteName.name;
            // Cleared because a pooled item may still show the selection from its last use.
            _selection.enabled = false;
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

        public void Select(bool value)
        {
            _selection.enabled = value;
        }
    }
}
