/*
 * Keeps an RGB colour in step with three sliders and a preview sprite, and raises ColorChanged
 * after every change. Slider callbacks and a click on the preview each alter _color. The shared
 * private SetColor then pushes the colour back to the preview and all three sliders before it
 * notifies listeners.
 */
using System;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Shared
{
    public class ColorPicker : TestableComponent
    {
        [Specify("BlueSlider")]
        private UISlider _blueSlider;
        [Specify("ColorPreviewSpite")]
        private UISprite _colorPreviewSpite;
        [Specify("GreenSlider")]
        private UISlider _greenSlider;
        [Specify("RedSlider")]
        private UISlider _redSlider;

        public Color Color { get { return _color; } }

        private Color _color = Color.white;

        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check, even before anyone
        /// subscribes.
        /// </summary>
        public event Action<Color> ColorChanged = delegate { };

        public ColorPicker(TestableGameObject obj)
            : base(obj)
        {
            // Runs before the slider callbacks are attached, so the initial white reaches the
            // widgets without entering the slider handlers, and the ColorChanged raised here
            // reaches only the empty default delegate.
            SetColor();

            EventDelegate.Add(_redSlider.onChange, RedSliderOnChange);
            EventDelegate.Add(_greenSlider.onChange, GreenSliderOnChange);
            EventDelegate.Add(_blueSlider.onChange, BlueSliderOnChange);
            UIEventListener.Get(_colorPreviewSpite.gameObject).onClick += go => ColorPreviewSpriteOnClick();
        }

        public void SetColor(Color color)
        {
            _color = color;
            SetColor();
        }

        private void BlueSliderOnChange()
        {
            // NGUI's UIProgressBar.current is the slider raising onChange, so only the blue
            // channel takes its value and red and green are kept.
            _color.b = UIProgressBar.current.value;
            SetColor();
        }

        private void ColorPreviewSpriteOnClick()
        {
            // Alpha is fixed at 1, so a random colour is always opaque.
            _color = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1);
            SetColor();
        }

        private void GreenSliderOnChange()
        {
            _color.g = UIProgressBar.current.value;
            SetColor();
        }

        private void OnColorChanged()
        {
            ColorChanged(Color);
        }

        private void RedSliderOnChange()
        {
            _color.r = UIProgressBar.current.value;
            SetColor();
        }

        private void SetColor()
        {
            _colorPreviewSpite.color = Color;
            _redSlider.value = Color.r;
            _greenSlider.value = Color.g;
            _blueSlider.value = Color.b;
            OnColorChanged();
        }
    }
}
