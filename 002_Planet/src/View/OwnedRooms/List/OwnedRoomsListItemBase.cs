using System;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.View.Game.Shared.ListItem;
using Zenjector;

namespace Planet.View.OwnedRooms.List
{
    /// <summary>
    /// Room row of the rooms lists. A click on the row asks to join the room; rows with more
    /// buttons raise their own actions through OnClicked.
    /// </summary>
    internal abstract class OwnedRoomsListItemBase : ListItem, IOwnedRoomsListItem
    {
        #region Constructor

        protected OwnedRoomsListItemBase(TestableGameObject obj, UnityEngine.Font unityFont, UIFont nguiFont,
            ILocalizationService localizationService) : base(obj, unityFont, nguiFont, localizationService)
        {
            ChangeInterfaceDesign();
        }

        #endregion

        #region Events

        public new event Action<IOwnedRoomsListItem, OwnedRoomsAction> Clicked;

        #endregion

        #region ListItem overrides

        /// <summary>
        /// Clears the action subscribers too, so a pooled row reused elsewhere does not fire old
        /// handlers.
        /// </summary>
        public override void OnPutToPool()
        {
            base.OnPutToPool();
            Clicked = null;
        }

        protected override void ButtonOnClicked()
        {
            OnClicked(OwnedRoomsAction.Join);
        }

        #endregion

        #region Virtual methods

        protected virtual void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            Label.color = new UnityEngine.Color32(100, 156, 178, 255);
        }

        protected void OnClicked(OwnedRoomsAction action)
        {
            Clicked?.Invoke(this, action);
        }

        #endregion
    }
}
