/*
 * Own maps tab: a room list with an action button labeled Create. In the alternative design the
 * button is recolored.
 */
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools.NGUIExtensions;
using Zenjector;

namespace Planet.View.OwnedRooms.Partial
{
    internal class OwnMapsPartialView : OwnedRoomsWithActionButtonPartialView, IOwnMapsPartialView
    {
        #region Constructor

        public OwnMapsPartialView(TestableGameObject obj, ILocalizationService localizationService) : base(obj,
            localizationService)
        {
            // ActionButton is already bound and subscribed by the base constructor at this point.
            ChangeInterfaceDesign();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Changes only colors, and only when the alternative design is on.
        /// </summary>
        private void ChangeInterfaceDesign()
        {
            if (!Constants.IsAlternativeDesign)
            {
                return;
            }

            ActionButton.defaultColor = new UnityEngine.Color32(120, 176, 200, 255);
            ActionButton.Label.color = new UnityEngine.Color32(255, 255, 255, 150);
        }

        #endregion

        #region OwnedRoomsWithActionButtonPartialView overrides

        protected override string ActionButtonText => LangResources.OwnedRooms.Create;

        #endregion
    }
}
