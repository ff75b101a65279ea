/*
 * Turns raw callbacks from a touch controller and a keyboard service into the game's public input
 * events (build, dig, look, move, select, zoom, fly, sneak and key presses), applying mode rules
 * on the way. Private handlers attached in Subscribe adjust positions or check state, then call
 * protected virtual On* raisers, so a subclass can intercept every outgoing event. Split-control
 * mode moves finger positions to the screen center and, on each timer tick, reasserts a selection
 * there. Flags for moving, flying and zooming decide whether pinch, scroll and look input gets
 * through, and Enabled gates movement and ticks.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Options;
using Planet.Service.Tools;
using UnityEngine;
using Zenjector.Interface;
using CursorLockMode = UnityEngine.CursorLockMode;
namespace Planet.Service.UserInput
{
	public abstract class UserInputService: IUserInputService, IReleasable
	{
		#region Static Fields
		/// <summary>
		/// Static readonly, so this is computed once from the screen size when the type is first
		/// used; for a 1920x1080 screen it is (960, 540).
		/// </summary>
		private static readonly Vector2 ScreenCenter = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
	    #endregion

        #region Constants
        private const float TouchZoomSensitivity = 0.1f;
	    #endregion

		#region Instance Fields
		/// <summary>
		/// Set by OnFlyUp and OnFlyDown; while true, pinches are not started and zoom requests are
		/// dropped.
		/// </summary>
		private bool _isFlying;
		#endregion

	    private bool _isLeftHand;
		private bool _isMoving;
		private bool _isSplitControlMode;
		private bool _isZooming;
	    /// <summary>
	    /// The integer zoom step reached by the current pinch; a new step is what triggers a Zoom
	    /// event.
	    /// </summary>
	    private int _prevZoomActivationValue;
		private bool _processControlPress;
        /// <summary>
        /// Position of a selection that is still held, replayed by OnMove; null when nothing is
        /// held.
        /// </summary>
        private Vector2? _selectPosition;
		private float _zoomDeltaTotal;
        /// <summary>
        /// Null until RegisterKeyboardController runs; Enable checks for that, but Disable does
        /// not, so Disable needs Register to have run first.
        /// </summary>
        protected IKeyboardInputService KeyboardInputService;
        /// <summary>
        /// Inverse of a tenth of the screen diagonal. For 1920x1080 the scaled vector is (192,
        /// 108), its magnitude is about 220.3, and this value is about 0.00454, so one zoom step
        /// needs about 220 units of accumulated pinch delta.
        /// </summary>
        private readonly float _touchZoomActivationThreshold = 1f / (
			new Vector2(Screen.width, Screen.height) * TouchZoomSensitivity).magnitude;
	    protected readonly IInputServiceFactory InputServiceFactory;
	    protected readonly IOptions Options;
        protected readonly IToolsService ToolsService;
        protected readonly IGenericFactory<ITouchInputController> TouchInputControllerFactory;

		protected UserInputService(IInputServiceFactory inputServiceFactory, IOptions options, IToolsService toolsService,
		    IGenericFactory<ITouchInputController> touchInputControllerFactory)
		{
		    InputServiceFactory = inputServiceFactory;
            Options = options;
		    ToolsService = toolsService;
		    TouchInputControllerFactory = touchInputControllerFactory;
			// _isSplitControlMode starts false, so a false option returns early, while a true
			// option subscribes the tick handler here.
			SetSplitControlMode(Options.IsSplitControlMode);
            FlyMode = Options.IsFlying;
		}


        /// <summary>
        /// Supplied by the subclass and may be null, which is why most forwarding methods below
        /// check it first.
        /// </summary>
        protected abstract ITouchInputController TouchInputController { get; }

        protected abstract void RegisterTouchInputController();

		#region Properties
		public bool Enabled { get; private set; }

		protected bool FlyMode { get; set; }
        #endregion
		#region Interface Events
		public event Action<Vector2> Build;
		public event Action<Vector2, DigEventArgs> Dig;
		public event Action<Vector2> DigStart;
		public event Action DigStop;
        public event Action EscapePressed;
		public event Action<bool> FlyDown;
		public event Action<bool> FlyModeSet;
	    public event Action<bool> FlyUp;
		public event Action<Vector3> Look;
		public event Action<Vector2> Move;
		public event Action Ready;
		public event Action Registered;
		public event Action<bool, Vector2> Select;
		public event Action<bool> SneakModeSet;
		public event Action<bool> UserInputStateChanged;
		public event Action<bool> Zoom;

		#endregion

		#region Interface Methods
		/// <summary>
		/// Builds a new list on each call so overrides can append their own releasables to it.
		/// </summary>
		public virtual IList<IReleasable> Release()
		{
			return new List<IReleasable>
			{
				TouchInputController
			};
		}

		/// <summary>
		/// The held position is cleared before the split-mode release, so a later Move cannot
		/// replay a stale selection. Passing zero is fine because InputControllerOnSelect replaces
		/// it with the screen center.
		/// </summary>
		public void Disable()
		{
			TouchInputController.Disable();
			Enabled = false;
		    _selectPosition = null;

		    if (_isSplitControlMode)
                InputControllerOnSelect(false, Vector3.zero);

            KeyboardInputService.Disable();
            OnUserInputStateChanged(false);
        }

		/// <summary>
		/// Null-conditional calls let this run before Register has created either controller.
		/// </summary>
		public void Enable()
		{
			TouchInputController?.Enable();
			Enabled = true;

            KeyboardInputService?.Enable();
            OnUserInputStateChanged(true);
        }

		public void FinishDig(float elapsedTime)
		{
			if (TouchInputController != null)
				TouchInputController.FinishDig(elapsedTime);
		}

		public void InitializeRotationAngle(Vector2 angle)
		{
			if (TouchInputController != null)
				TouchInputController.InitializeRotationAngle(angle);
		}

		/// <summary>
		/// Touch controller first, then keyboard service.
		/// </summary>
		public void Register()
		{
            RegisterTouchInputController();
		    RegisterKeyboardController();
        }

        /// <summary>
        /// In split mode, building targets the screen center instead of the finger; Dig and
        /// DigStart below do the same.
        /// </summary>
        private void InputControllerOnBuild(Vector2 fingerPosition)
        {
            if (_isSplitControlMode)
                fingerPosition = ScreenCenter;

            OnBuild(fingerPosition);
        }

        private void InputControllerOnDig(Vector2 fingerPosition, DigEventArgs eventArgs)
        {
            if (_isSplitControlMode)
                fingerPosition = ScreenCenter;

            OnDig(fingerPosition, eventArgs);
        }

        private void InputControllerOnDigStart(Vector2 fingerPosition)
        {
            if (_isSplitControlMode)
                fingerPosition = ScreenCenter;

            OnDigStart(fingerPosition);
        }
        private void InputControllerOnDigStop()
        {
            OnDigStop();
        }

        /// <summary>
        /// Drag events drive selection only outside split mode; starting a drag ends any dig in
        /// progress.
        /// </summary>
        private void InputControllerOnDragBegin(Vector2 position)
        {
            if (!_isSplitControlMode)
                OnDigStop();
        }
        /// <summary>
        /// Releasing the drag drops the selection at zero and stops digging.
        /// </summary>
        private void InputControllerOnDragEnd(Vector2 position)
        {
            if (!_isSplitControlMode)
            {
                OnSelect(false, Vector2.zero);
                OnDigStop();
            }
        }
        /// <summary>
        /// Calls OnSelect directly, so a drag selection is not stored in _selectPosition and is not
        /// replayed by OnMove.
        /// </summary>
        private void InputControllerOnDragMove(Vector2 position)
        {
            if (!_isSplitControlMode)
                OnSelect(true, position);
        }

        /// <summary>
        /// The flag is updated even while disabled so the zoom gating stays correct; a zero vector
        /// means the player stopped.
        /// </summary>
        private void InputControllerOnMove(Vector2 position)
        {
            _isMoving = position != Vector2.zero;

            if (!Enabled)
                return;

            OnMove(position);
        }

        /// <summary>
        /// A pinch that starts while moving or flying leaves _isZooming false, so its PinchMove
        /// calls are ignored until a new pinch begins.
        /// </summary>
        private void InputControllerOnPinchBegin()
		{
			if (_isMoving || _isFlying)
				return;
			_isZooming = true;
			_zoomDeltaTotal = 0;
		    _prevZoomActivationValue = 0;
		}
		private void InputControllerOnPinchEnd()
		{
			_zoomDeltaTotal = 0;
		    _prevZoomActivationValue = 0;
			_isZooming = false;
		}

		/// <summary>
		/// Accumulates deltas and fires once per whole step crossed. With a threshold of 0.00454
		/// and deltas 100, 100, 30, the totals give 0.45 and 0.91 (step 0, no event), then 1.04
		/// (step 1, Zoom in, because the last delta is positive). The direction comes from the last
		/// delta, not from the total.
		/// </summary>
		private void InputControllerOnPinchMove(Vector2 position, float delta)
		{
			if (!_isZooming)
				return;

            _zoomDeltaTotal += delta;

            if ((int)(_zoomDeltaTotal * _touchZoomActivationThreshold) == _prevZoomActivationValue)
				return;

            _prevZoomActivationValue = (int)(_zoomDeltaTotal * _touchZoomActivationThreshold);
			OnZoom(delta > 0);
		}

		/// <summary>
		/// Stores the position while held so OnMove can re-raise it, and clears it on release.
		/// </summary>
		private void InputControllerOnSelect(bool state, Vector2 fingerPosition)
		{
			if (_isSplitControlMode)
				fingerPosition = ScreenCenter;

		    _selectPosition = state ? fingerPosition : (Vector2?) null;
			OnSelect(state, fingerPosition);
		}

        /// <summary>
        /// Shift means descend in fly mode and sneak otherwise; the release handler below undoes
        /// whichever one applies.
        /// </summary>
        protected virtual void KeyboardInputServiceOnLeftShiftPressed()
		{
			if (FlyMode)
			{
				OnFlyDown(true);
			}
			else
			{
				OnSneakModeSet(true);
			}
		}

        protected virtual void KeyboardInputServiceOnLeftShiftReleased()
		{
			if (FlyMode)
			{
				OnFlyDown(false);
			}
			else
			{
				OnSneakModeSet(false);
			}
		}

        private void KeyboardInputServiceOnSpacePressed()
		{
			OnFlyUp(true);
		}

        private void KeyboardInputServiceOnSpaceReleased()
		{
			OnFlyUp(false);
		}

		/// <summary>
		/// Subscribed only in split mode. Each tick while enabled reasserts a held selection at the
		/// screen center.
		/// </summary>
		protected virtual void TimeControllerOnTick()
		{
			if(!Enabled)
				return;

			InputControllerOnSelect(true, ScreenCenter);
		}

		public void SetChatDeadAreaEnabled(bool state)
		{
			if(TouchInputController != null)
				TouchInputController.SetChatDeadAreaEnabled(state);
		}

        /// <summary>
        /// Callback from TouchInputController
        /// </summary>
        /// <param name="rotation">new Touch Input controller`s camera angle</param>
        private void TouchInputControllerOnLook(Vector3 rotation)
		{
			if (_isZooming)
				return;

			if (Options.InvertYAxis)
				rotation = new Vector3(-rotation.x, rotation.y, rotation.z);

			OnLook(rotation);
		}

        protected void OnRegistered()
        {
            if (Registered != null)
                Registered();
        }

        /// <summary>
        /// OnRegistered is raised only after every handler is attached.
        /// </summary>
        protected virtual void Subscribe()
        {
            TouchInputController.Look += TouchInputControllerOnLook;
            TouchInputController.Select += InputControllerOnSelect;
            TouchInputController.Dig += InputControllerOnDig;
            TouchInputController.DigStart += InputControllerOnDigStart;
            TouchInputController.DigStop += InputControllerOnDigStop;
            TouchInputController.Build += InputControllerOnBuild;
            TouchInputController.DragBegin += InputControllerOnDragBegin;
            TouchInputController.DragEnd += InputControllerOnDragEnd;
            TouchInputController.DragMove += InputControllerOnDragMove;
            TouchInputController.PinchMove += InputControllerOnPinchMove;
            TouchInputController.PinchBegin += InputControllerOnPinchBegin;
            TouchInputController.PinchEnd += InputControllerOnPinchEnd;
            TouchInputController.FlyUp += OnFlyUp;
            TouchInputController.Move += InputControllerOnMove;
            TouchInputController.SneakModeSet += OnSneakModeSet;
            TouchInputController.Ready += TouchInputControllerOnReady;
            TouchInputController.FlyModeSet += OnFlyModeSet;

            OnRegistered();
        }

        private void TouchInputControllerOnReady()
        {
            // Detaches itself so only the first Ready is forwarded; SetLeftHandMode re-attaches
            // it.
            TouchInputController.Ready -= TouchInputControllerOnReady;

            OnReady();
        }

		/// <summary>
		/// Mirrors Subscribe handler for handler; removing an unattached handler such as an
		/// already-fired Ready has no effect.
		/// </summary>
		public virtual void UnregisterTouchInputController()
		{
			TouchInputController.Look -= TouchInputControllerOnLook;
			TouchInputController.Select -= InputControllerOnSelect;
			TouchInputController.Dig -= InputControllerOnDig;
		    TouchInputController.DigStart -= InputControllerOnDigStart;
		    TouchInputController.DigStop -= InputControllerOnDigStop;
            TouchInputController.Build -= InputControllerOnBuild;
            TouchInputController.DragBegin -= InputControllerOnDragBegin;
            TouchInputController.DragEnd -= InputControllerOnDragEnd;
            TouchInputController.DragMove -= InputControllerOnDragMove;
            TouchInputController.PinchMove -= InputControllerOnPinchMove;
            TouchInputController.PinchBegin -= InputControllerOnPinchBegin;
            TouchInputController.PinchEnd -= InputControllerOnPinchEnd;
            TouchInputController.FlyUp -= OnFlyUp;
            TouchInputController.Move -= InputControllerOnMove;
            TouchInputController.SneakModeSet -= OnSneakModeSet;
            TouchInputController.Ready -= TouchInputControllerOnReady;
            TouchInputController.FlyModeSet -= OnFlyModeSet;
		}



        public void SetDeadAreas(List<Rect> rects, Rect chatDropdownRect)
		{
			if(TouchInputController != null)
				TouchInputController.SetDeadAreas(rects, chatDropdownRect);
		}

		public void SetIsNewBlockSelected(bool isNewBlock)
		{
            if (TouchInputController != null)
                TouchInputController.SetIsNewBlockSelected(isNewBlock);
		}

		public void SetJoystickVisibility(bool isVisible)
		{
			if(TouchInputController != null)
				TouchInputController.SetJoystickVisibility(isVisible);
		}

		/// <summary>
		/// Re-attaches the Ready handler before switching layout, so the controller's next Ready is
		/// forwarded again.
		/// </summary>
		public void SetLeftHandMode(bool isLeftHand)
		{
		    if (_isLeftHand == isLeftHand)
		        return;

            _isLeftHand = isLeftHand;
			if (TouchInputController != null)
			{
			    TouchInputController.Ready += TouchInputControllerOnReady;
				TouchInputController.SetLeftHandMode(isLeftHand);
			}
		}

		public void SetOffset(int offset)
		{
			if(TouchInputController != null)
				TouchInputController.SetOffset(offset);
		}

		public void SetScale(float buttonsScale, float joysticksScale)
		{
			if(TouchInputController != null)
				TouchInputController.SetScale(buttonsScale, joysticksScale);
		}

		/// <summary>
		/// Turning the mode off unsubscribes the tick and releases any selection at zero.
		/// </summary>
		public void SetSplitControlMode(bool isSplitControlMode)
		{
		    if (_isSplitControlMode == isSplitControlMode)
		        return;

		    if (isSplitControlMode)
		    {
		        ToolsService.TimeController.Tick += TimeControllerOnTick;
		    }
		    else
		    {
                ToolsService.TimeController.Tick -= TimeControllerOnTick;
		        // Calls OnSelect directly, so _selectPosition is cleared here as well.
		        _selectPosition = null;
		        OnSelect(false, Vector3.zero);
		    }

            _isSplitControlMode = isSplitControlMode;
		}

        /// <summary>
        /// While Control is held, the cursor is unlocked and visible, the keyboard's Lock is
        /// cleared and Enabled is false, so movement and ticks are ignored. Releasing Control
        /// reverses all of this. The new state is then reported through ControlButtonPressed.
        /// </summary>
        private void KeyboardInputServiceOnControlPressed(bool press)
        {
            _processControlPress = press;

            KeyboardInputService.Lock = !_processControlPress;
            Cursor.lockState = _processControlPress ? CursorLockMode.None : CursorLockMode.Locked;
            Cursor.visible = _processControlPress;
            Cursor.visible = _processControlPress;

            Enabled = !_processControlPress;
            OnControlButtonPressed();
        }

        public void SetUseMode(bool isUsing = false)
		{
			if(TouchInputController != null)
				TouchInputController.SetUsingMode(isUsing);
		}

		public void ShowView()
		{
			if (TouchInputController != null)
				TouchInputController.Enable();
		}

		public void Unregister()
		{
           UnregisterTouchInputController();
		   UnregisterKeyboardController();
		}

		private void OnUserInputStateChanged(bool state)
		{
			if (UserInputStateChanged != null)
				UserInputStateChanged(state);
		}

		#endregion

		#region Other Events

		public event Action F1ButtonPressed;

		private void KeyboardInputServiceF1Pressed()
		{
			if(F1ButtonPressed != null)
				F1ButtonPressed();
		}

		public event Action F2ButtonPressed;

		private void KeyboardInputServiceF2Pressed()
		{
			if(F2ButtonPressed != null)
				F2ButtonPressed();
		}

		public event Action F3ButtonPressed;

		private void KeyboardInputServiceF3Pressed()
		{
			if(F3ButtonPressed != null)
				F3ButtonPressed();
		}

		public event Action EButtonPressed;

		private void KeyboardInputServiceEButtonPressed()
		{
			if(EButtonPressed != null)
				EButtonPressed();
		}

		public event Action<bool> ControlButtonPressed;

		private void OnControlButtonPressed()
		{
			if(ControlButtonPressed != null)
				ControlButtonPressed(_processControlPress);
		}

		public event Action MButtonPressed;

		private void KeyboardInputServiceMButtonPressed()
		{
			if(MButtonPressed != null)
				MButtonPressed();
		}

		public event Action CButtonPressed;

		private void KeyboardInputServiceCButtonPressed()
		{
			if(CButtonPressed != null)
				CButtonPressed();
		}

		public event Action HButtonPressed;

		private void KeyboardInputServiceHButtonPressed()
		{
			if(HButtonPressed != null)
				HButtonPressed();
		}

		public event Action TButtonPressed;

		private void KeyboardInputServiceTButtonPressed()
		{
			if(TButtonPressed != null)
				TButtonPressed();
		}

		public event Action RButtonPressed;

		private void KeyboardInputServiceRButtonPressed()
		{
			if(RButtonPressed != null)
				RButtonPressed();
		}

		public event Action TabButtonPressed;

		private void KeyboardInputServiceTabButtonPressed()
		{
			if(TabButtonPressed != null)
				TabButtonPressed();
		}

		public event Action FButtonPressed;

		private void KeyboardInputServiceFButtonPressed()
		{
			if(FButtonPressed != null)
				FButtonPressed();
		}
		public event Action<float> Scrolled;

		/// <summary>
		/// A negative scroll value means zoom in; it still passes through the moving and flying
		/// gate in OnZoom.
		/// </summary>
		private void OnScrolled(float value)
		{
			if(Scrolled != null)
				Scrolled(value);

			OnZoom(value < 0);
		}

		public event Action<KeyCode> AlphanumericKeyButtonPressed;

	    private void KeyboardInputServiceAlphanumericKeyButtonPressed(KeyCode value)
	    {
	        if (AlphanumericKeyButtonPressed != null) 
                AlphanumericKeyButtonPressed(value);
	    }

	    /// <summary>
	    /// Creates a new keyboard service on every call; this base version wires only Escape.
	    /// </summary>
	    protected virtual void RegisterKeyboardController()
	    {
	        KeyboardInputService = InputServiceFactory.CreateKeyboardInputService();
            KeyboardInputService.EscapePressed += KeyboardInputServiceOnEscapePressed;
	    }

	    protected virtual void UnregisterKeyboardController()
	    {
	        KeyboardInputService.EscapePressed -= KeyboardInputServiceOnEscapePressed;
        }

        /// <summary>
        /// Leaves sneak and re-raises FlyModeSet with FlyMode as it stands, without toggling it.
        /// </summary>
        protected virtual void KeyboardInputServiceSpaceDoublePressed()
		{
			OnSneakModeSet(false);
			OnFlyModeSet(FlyMode);
		}

        #endregion
        
        private void KeyboardInputServiceOnEscapePressed()
        {
            EscapePressed?.Invoke();
        }

        /// <summary>
        /// Shares _isFlying with OnFlyUp, so the flag reflects whichever of the two changed last.
        /// </summary>
        protected virtual void OnFlyDown(bool state)
		{
			_isFlying = state;

			if(FlyDown != null)
				FlyDown(state);
		}

		protected virtual void OnSneakModeSet(bool isSneakMode)
		{
			if (SneakModeSet != null)
				SneakModeSet(isSneakMode);
		}

		protected virtual void OnReady()
		{
			if (Ready != null)
				Ready();
		}

		protected virtual void OnLook(Vector3 rotation)
		{
			if (Look != null)
				Look(rotation);
		}

		protected virtual void OnSelect(bool state, Vector2 fingerPosition)
		{
			if (Select != null)
				Select(state, fingerPosition);
		}

		/// <summary>
		/// While a selection is held, Select is re-raised at the stored position before Move, so
		/// listeners keep their target as the player walks.
		/// </summary>
		protected virtual void OnMove(Vector2 position)
		{
            if (_selectPosition.HasValue)
                OnSelect(true, _selectPosition.Value);

            if (Move != null)
				Move(position);
		}

		protected virtual void OnDigStop()
		{
			if (DigStop != null)
				DigStop();
		}

		/// <summary>
		/// Updating FlyMode changes whether Shift means fly down or sneak.
		/// </summary>
		protected virtual void OnFlyModeSet(bool isFlyMode)
		{
			FlyMode = isFlyMode;

			if(FlyModeSet != null)
				FlyModeSet(isFlyMode);
		}

		protected virtual void OnDigStart(Vector2 fingerPosition)
		{
			if (DigStart != null)
				DigStart(fingerPosition);
		}

		protected virtual void OnDig(Vector2 fingerPosition, DigEventArgs eventArgs)
		{
			if (Dig != null)
				Dig(fingerPosition, eventArgs);
		}

		protected virtual void OnBuild(Vector2 fingerPosition)
		{
			if (Build != null)
				Build(fingerPosition);
		}

		protected virtual void OnFlyUp(bool state)
		{
			_isFlying = state;

			if (FlyUp != null)
				FlyUp(state);
		}

		/// <summary>
		/// Pinch and scroll both end here; zoom requests are dropped while moving or flying.
		/// </summary>
		protected virtual void OnZoom(bool isZoomIn)
		{
			if (_isMoving || _isFlying)
				return;


			if (Zoom != null)
				Zoom(isZoomIn);
		}
	}
}
