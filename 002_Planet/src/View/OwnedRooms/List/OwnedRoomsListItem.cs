/*
 * Plain room list row: the base item bound to its own prefab and to the Arial and Molot fonts,
 * with no extra behavior.
 */
using Planet.Service.Localization;
using Zenjector;

namespace Planet.View.OwnedRooms.List
{
    internal class OwnedRoomsListItem : OwnedRoomsListItemBase
    {
        #region Constructor

        /// <summary>
        /// All layout and click handling comes from OwnedRoomsListItemBase.
        /// </summary>
        public OwnedRoomsListItem(
            [Zenjector.Module.Resource("Prefabs/View/OwnedRooms/OwnedRoomsListItem")]
            TestableGameObject obj,
            [Zenjector.Module.Resource("Fonts/TTF/Arial")] UnityEngine.Font unityFont,
            [Zenjector.Module.Resource("Fonts/MolotFont")] UIFont nguiFont,
            ILocalizationService localizationService) : base(
            obj, unityFont, nguiFont, localizationService)
        {
        }

        #endregion
    }
}
