/*
 * Player icon that serves as a skin list entry. Initialize places it under a parent with a skin
 * texture and a product model, and Purchased and Selected are settable flags next to its widget
 * and width.
 */
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Model;
using Planet.Model.Store;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Planet.View.Shared.PlayerIcon;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Store.SkinList.SkinListItem
{
    public interface ISkinListItem : IPlayerIcon
    {
		IProductStoreItem Model { get; }
		bool Purchased { get; set; }
		bool Selected { get; set; }
		UIWidget Widget { get; }
        int Width { get; }

		void Initialize(ITransform parent, Texture skinTexture, IProductStoreItem model);
    }
}
