/*
 * Shows the main-menu background: a texture from Resources, cropped around its centre to the
 * screen's aspect ratio, with a tinted fade overlay on top. The constructor anchors the background
 * to the UI root, pushes the object 201 units forward on z and starts with the overlay faded back.
 * Show builds the texture only when none is assigned, and Close drops it, so each Show after a
 * Close crops the texture again.
 */
using Planet.Service.Localization;
using Planet.Tools;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Background
{
    public class BackgroundView : View, IBackgroundView
    {
        public BackgroundView([Zenjector.Module.Resource("Prefabs/View/MainMenu/Background", ScenePath = "UIRoot/MainMenu")] TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _background.SetAnchor(uiRootInheritor.Transform);
            obj.Transform.LocalPosition = Vector3.forward * 201f;
            SetFadeSpriteState(false);
        }

        [Specify]
        private UITexture _background;

        [Specify("FadingSprite")]
        private TweenColor _fadingSprite;

        private const string TexturePath = "Images/MainMenuBackground";

        public void SetBackgroundColor(Color color)
        {
            _background.color = color;
        }

        /// <summary>
        /// The target alpha is written before Play so the forward tween ends at this alpha;
        /// Play(false) runs the tween back toward its start colour.
        /// </summary>
        public void SetFadeSpriteState(bool state, float alpha = 0.6f)
        {
            _fadingSprite.to.a = alpha;
            _fadingSprite.Play(state);
        }

        public void Show(bool fadeState)
        {
            if (_background.mainTexture == null)
            {
                _background.mainTexture = GenerateTexture();
            }
            Show();
            SetFadeSpriteState(fadeState);
        }

        public override void Close()
        {
            base.Close();
            _background.mainTexture = null;
        }

        /// <summary>
        /// Aspect is longer side over shorter side, so it is at least 1. Example: a 2048x1024
        /// texture on a 1920x1080 screen gives aspect 1.777, newW 1820 and newH 1024, so the crop
        /// starts at x 114, y 0.
        /// </summary>
        private Texture2D GenerateTexture()
        {
            var texture = Resources.Load<Texture2D>(TexturePath);
            float aspectW = Screen.width > Screen.height ? (float)Screen.width / Screen.height : (float)Screen.height / Screen.width;

            int newW = (int)(texture.height * aspectW);
            int newH = texture.height;
            // When the target width is wider than the texture, keep the full width and shrink the
            // height to match the aspect.
            if (newW > texture.width)
            {
                newW = texture.width;
                newH = (int)(newW / aspectW);
            }

            int x = (texture.width - newW) >> 1;
            int y = (texture.height - newH) >> 1;

            try
            {
                var pixels = texture.GetPixels(x, y, newW, newH);
                // The texture is resized to RGB24, which drops any alpha, and the cropped pixels
                // are written back.
                texture.Resize(newW, newH, TextureFormat.RGB24, false);
                texture.SetPixels(pixels);
                texture.Apply(false);
            }
            catch (System.Exception e)
            {
                // On failure the error is logged and the texture is still returned, possibly
                // uncropped.
                SLogger.LogException(new System.Exception("Generate Background Texture exception: ", e));
            }

            return texture;
        }
    }
}
