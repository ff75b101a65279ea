/*
 * Recent rooms tab: the shared room list view with no additions.
 */
using Planet.Service.Localization;
using Zenjector;

namespace Planet.View.OwnedRooms.Partial
{
    internal class RecentRoomsPartialView : OwnedRoomsPartialView, IRecentRoomsPartialView
    {
        #region Constructor

        public RecentRoomsPartialView(TestableGameObject obj, ILocalizationService localizationService) : base(obj,
            localizationService)
        {
        }

        #endregion
    }
}
