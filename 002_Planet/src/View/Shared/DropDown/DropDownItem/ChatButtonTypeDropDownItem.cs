/*
 * A drop-down item for ChatButtonType values with an icon and a notification sprite. Initialize
 * always hides the notification, so a reused item starts without a stale marker until
 * ShowNotification turns it on.
 */
using Planet.Enums.View;
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Shared.DropDown.DropDownItem
{
    class ChatButtonTypeDropDownItem : IconDropDownItem<ChatButtonType>, IChatButtonTypeDropDownItem
    {
        #region --Fields--

        [Specify("Notification")]
        private UISprite _notification;

        #endregion

        #region --Constructors--

        public ChatButtonTypeDropDownItem([Resource("Prefabs/View/Shared/DropDown/DropDownItem")] TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
        {
        }

        #endregion

        #region --Implementation of IChatButtonTypeDropDownItem--

        public void ShowNotification(bool state)
        {
            _notification.enabled = state;
        }
        public override void Initialize(ITransform parent, ChatButtonType model, string name, string spriteName)
        {
            base.Initialize(parent, model, name, spriteName);
            // This runs after the base Initialize, so the hide applies on top of the icon and
            // label set-up.
            _notification.enabled = false;
        }

        #endregion
    }
}
