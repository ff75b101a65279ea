/*
 * A row of page dots, one per game mode, keyed by the mode's Index. The prefab's "0" widget is the
 * first dot, and one clone is made for each further mode, each placed to the right of the previous
 * one. Select turns on the "Pin" child of the dot whose key matches the index and turns it off on
 * all the others.
 */
using System.Collections.Generic;
using Planet.Model.View.GameConfiguration;
using Planet.Tools;
using Planet.Tools.Extensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.MainMenu.MapSelect
{
    public class PageIndicator : TestableComponent
    {
        [Specify("0")]
        private UIWidget _zero;

        /// <summary>
        /// Null until Initialize builds the row, and stays null when there are fewer than two
        /// modes.
        /// </summary>
        private Dictionary<int, UIWidget> _items;

        public PageIndicator(TestableGameObject obj) : base(obj)
        {
        }

        public void Initialize(List<GameConfigurationMode> gameConfigurationModes, int currentModeIndex)
        {
            if (_items == null)
            {
                // With fewer than two modes the only dot is hidden, and Select then returns early
                // because that widget is inactive.
                if (gameConfigurationModes.Count < 2)
                {
                    _zero.gameObject.SetActive(false);
                    return;
                }

                // Dots are spaced 2.6 dot widths apart.
                float width = _zero.width * 2.6f;

                _items = new Dictionary<int, UIWidget>(gameConfigurationModes.Count)
                {
                    {gameConfigurationModes[0].Index, _zero}
                };

                // Moves the first dot left by half the row length so the row is centred. For
                // example, three modes with width 10 give spacing 26: dots at -26, 0 and +26.
                _zero.SetLocalPosition(Vector3.left * (gameConfigurationModes.Count - 1) * width * 0.5f);

                UIWidget after = _zero;
                for (int i = 1; i < gameConfigurationModes.Count; i++)
                {
                    UIWidget newWidget = Object.Instantiate(_zero);
                    newWidget.transform.parent = Obj.Transform.Transform;
                    newWidget.transform.localScale = Vector3.one;
                    newWidget.name = gameConfigurationModes[i].Index.ToString();

                    _items.Add(gameConfigurationModes[i].Index, newWidget);
                    newWidget.SetAfter(SetAfterDirection.Right, after, width);

                    after = newWidget;
                }

                Select(currentModeIndex);
            }
            else
            {
                // The row is built only once; a second call only logs an error.
                SLogger.LogError(SLogger.LogComponents.GUI, "Page indicator doesn't intended to be re-initialized", logInRelease: false);
            }
        }

        public void Select(int index)
        {
            if (!_zero.isActiveAndEnabled)
            {
                return;
            }

            foreach (KeyValuePair<int, UIWidget> pair in _items)
            {
                pair.Value.cachedTransform.Find("Pin").gameObject.SetActive(pair.Key == index);
            }
        }
    }
}
