/*
 * Mediates between the hotbar view and the rest of the game: it forwards the view's
 * inventory-button, tool-button click and long-press events, and passes selection, layout and
 * update requests to the view using the player inventory given to Initialize. Readiness is tracked
 * through _buttonsCount, which holds int.MinValue until the view reports its button count, and the
 * Ready event replays that count to late subscribers. SetOffset starts a new readiness cycle by
 * resetting the count and listening to the view again, and SetAnchor only takes effect while no
 * count has been received.
 */
using Planet.Model.Inventory;
using Planet.View;
using Planet.View.Game.HotbarView;
using Planet.View.Shared.ToolButton;
using UnityEngine;
using Planet.Tools.NGUIExtensions;
using Planet.Tools.Extensions;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.Hotbar
{
    public class HotbarController : ViewController, IHotbarController
    {
        private readonly IHotbarView _view;

        private IInventoryPlayer _inventory;

        public HotbarController(IHotbarView view) 
            : base(view)
        {
            _view = view;
            _view.Ready += ViewOnReady;
            _view.ShowInventoryButtonClicked += ViewOnShowInventoryButtonClicked;
            _view.ToolButtonClicked += ViewOnToolButtonClicked;
            _view.ToolButtonLongPress += ViewOnToolButtonLongPress;
        }
        
        /// <summary>
        /// Adding a handler after the view is already ready calls OnReady at once with the stored
        /// count, so a late subscriber still learns it; since OnReady invokes the whole _ready
        /// list, handlers added earlier receive the count again as well.
        /// </summary>
        public event System.Action<int> Ready
        {
            add
            {
                _ready += value;

                if (_buttonsCount != int.MinValue) 
                {
                    OnReady(_buttonsCount);
                }
            }
            remove { _ready -= value; }
        }

        public event System.Action ShowInventoryButtonClicked;
        public event System.Action<IToolButton> ToolButtonClicked;
        public event System.Action<IToolButton> ToolButtonLongPress;

        public Rect DeadArea
        {
            get { return _view.DeadArea; }
        }

        public int HotbarWidth { get; private set; }

        public ITransform InventoryButton
        {
            get { return new Zenjector.Impl.UnityTransform(_view.InventoryButton.gameObject); }
        }

        public float LocalScale
        {
            // Only the x component of the view's scale is reported; the setter hands a single
            // value to the view.
            get { return _view.GetLocalScale().x; }
            set { _view.SetLocalScale(value); }
        }

        public UIWidget Widget
        {
            get { return _view.Widget; }
        }

        #region Public

        public void DeselectAllButtons()
        {
            _view.DeselectAll();
        }

        public void DeselectButton(IToolButton button)
        {
            _view.DeselectButton(button);
        }

        public IToolButton GetToolButton(int index)
        {
            return _view.GetToolButton(index);
        }

        public ITransform GetWorkbenchSlotTransform(int index)
        {
            return _view.GetWorkbenchSlotTransform(index);
        }

        public void Initialize(IInventoryPlayer inventory)
        {
            _inventory = inventory;
            // The inventory is replaced on every call, but the view is initialized only while
            // HotbarWidth is still 0 or less, so later calls just swap the inventory used by the
            // Update methods.
            if (HotbarWidth > 0)
            {
                return;
            }

            HotbarWidth = _view.Initialize(inventory);
        }

        public void Reset()
        {
            _view.Reset();
        }

        public void SetAnchor(AnchorAdvanced anchor, Transform blockNameLabelParent)
        {
            // Once the view has reported ready, anchor changes are ignored until SetOffset starts
            // a new cycle.
            if (_buttonsCount != int.MinValue)
            {
                return;
            }

            _view.SetAnchor(anchor, blockNameLabelParent);
            _view.CalculateSize();
        }

        public void SetBlockNameText(string value)
        {
            _view.SetBlockNameText(value);
        }

        public void SetColor(Color hudColor)
        {
            _view.SetColor(hudColor);
        }

        public void SetLeftHandMode(bool isLeftHandMode)
        {
            _view.SetLeftHandMode(isLeftHandMode);
        }

        public void SetOffset(int offset)
        {
            // Resetting the sentinel and resubscribing before passing the offset means the view's
            // next Ready is caught by ViewOnReady; until then new Ready subscribers are not
            // replayed and SetAnchor works again.
            _buttonsCount = int.MinValue;
            _view.Ready += ViewOnReady;

            _view.SetOffset(offset);
        }

        public void Update(IToolButton toolButton)
        {
            _view.Update(_inventory, toolButton);
        }

        public void UpdateAndSelectHotBarSlot(int slot, bool selectSlot = true)
        {
            _view.Update(_inventory, slot, selectSlot);
        }

        public void UpdateHotbar()
        {
            _view.Update(_inventory);
        }

        #endregion

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            // All outward events are cleared so no subscriber is called after release, then the
            // view joins the base releasables.
            ShowInventoryButtonClicked = null;
            ToolButtonClicked = null;
            ToolButtonLongPress = null;
            _ready = null;
            
            var releasable = base.Release();
            releasable.Add(_view);

            return releasable;
        }

        #region Events

        private void ViewOnShowInventoryButtonClicked()
        {
            OnShowInventoryButtonClicked();
        }

        private void ViewOnToolButtonClicked(IToolButton toolButton)
        {
            OnToolButtonClicked(toolButton);
        }

        protected virtual void ViewOnToolButtonLongPress(IToolButton obj)
        {
            System.Action<IToolButton> handler = ToolButtonLongPress;
            if (handler != null)
            {
                handler(obj);
            }
        }

        private void ViewOnReady(int buttonsCount)
        {
            // Unsubscribing first makes this handler run once per readiness cycle; SetOffset
            // subscribes it again.
            _view.Ready -= ViewOnReady;
            _buttonsCount = buttonsCount;
            OnReady(buttonsCount);
        }

        #region OnEvents

        private void OnReady(int buttonsCount)
        {
            var handler = _ready;

            if (handler != null)
            {
                handler(buttonsCount);
            }
        }

        private void OnShowInventoryButtonClicked()
        {
            var handler = ShowInventoryButtonClicked;

            if (handler != null)
            {
                handler();
            }
        }

        private void OnToolButtonClicked(IToolButton toolButton)
        {
            var handler = ToolButtonClicked;

            if (handler != null)
            {
                handler(toolButton);
            }
        }

        #endregion

        #endregion

        #region Fields

        private event System.Action<int> _ready;
        /// <summary>
        /// int.MinValue marks that no button count has arrived yet; Ready, SetAnchor and SetOffset
        /// all compare against it.
        /// </summary>
        private int _buttonsCount = int.MinValue;

        #endregion
    }
}
