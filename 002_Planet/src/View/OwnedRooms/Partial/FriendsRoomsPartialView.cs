/*
 * Friends' rooms tab: the shared room list view with no additions.
 */
using Planet.Service.Localization;
using Zenjector;

namespace Planet.View.OwnedRooms.Partial
{
    internal class FriendsRoomsPartialView : OwnedRoomsPartialView, IFriendsRoomsPartialView
    {
        #region Constructor

        public FriendsRoomsPartialView(TestableGameObject obj, ILocalizationService localizationService) : base(
            obj, localizationService)
        {
        }

        #endregion
    }
}
