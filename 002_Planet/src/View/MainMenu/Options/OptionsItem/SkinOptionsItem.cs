using Planet.View.Shared.PlayerIcon;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.MainMenu.Options.OptionsItem
{
	/// <summary>
	/// Clickable options row with a turning figure of the player in the chosen skin.
	/// </summary>
	public class SkinOptionsItem : ClickableOptionsItem
	{
		[Specify("PlayerIcon", CreateIfMissing = true)]
		private PlayerIcon _playerIcon;

		public SkinOptionsItem(TestableGameObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Restarts the figure's walk and swing, which stop while the row is hidden.
		/// </summary>
		public void EnableAnimation()
		{
			_playerIcon.SetAnimationState(true);
		}

		public void SetValue(Texture skin)
		{
			_playerIcon.SetSkin(skin);
		}
	}
}
