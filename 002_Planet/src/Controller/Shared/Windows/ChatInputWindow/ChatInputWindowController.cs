/*
 * Restores the last chat message color from an options string of three semicolon-separated
 * components and works out how many characters a message may hold, then hands both to the view
 * when ShowChatInput is called. When the view closes, a Positive button closes this controller. A
 * changed color is saved back in the same format, and the outcome goes to the one current Closed
 * subscriber.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.InputWindow;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.View;
using Planet.View.Shared.Windows.ChatInputWindow;
using UnityEngine;

namespace Planet.Controller.Shared.Windows.ChatInputWindow
{
	internal sealed class ChatInputWindowController : InputWindowController, IChatInputWindowController
	{
	    /// <summary>
	    /// Minimum number of characters taken off the protocol maximum in the _maxChars
	    /// calculation.
	    /// </summary>
	    public const int SymbolsToCodeMessageColor = 8;
		

	    private readonly int _maxChars;

		private readonly IOptionsService _optionsService;

		private Action<WindowButtonType, string, Color> _closed;
		private Color _lastColor = Color.white;
        
	    protected override bool ShowAds
	    {
		    get { return false; }
	    }


	    public ChatInputWindowController(IViewStack viewStack, IChatInputWindowView view,
			IOptionsService optionsService, IToolsService toolsService, IAccount account, IModalViewStack modalViewStack, IAdsToolsController adsToolsController) 
			: base(viewStack, view, modalViewStack, adsToolsController)
		{
			_optionsService = optionsService;

			((IChatInputWindowView)View).Closed += ViewOnClosed;

			var vals = optionsService.Options.ChatMessageColor.Split(';');
			// Any other part count leaves the color white; a component that fails float.TryParse
			// is set to 0.
			if (vals.Length == 3)
			{
				float.TryParse(vals[0], out _lastColor.r);
				float.TryParse(vals[1], out _lastColor.g);
				float.TryParse(vals[2], out _lastColor.b);
			}

			// With a maximum of 100 and a 10-letter name, Max(12, 8) = 12 gives 88; with a
			// 3-letter name, Max(5, 8) = 8 gives 92.
			_maxChars = toolsService.SetupProtocolSettings.MaxChatMessageLength - Math.Max(2 + account.PlayerName.Length, SymbolsToCodeMessageColor);
		}

        
		public event Action<WindowButtonType, string, Color> Closed
		{
			add
			{
				// Adding a handler replaces the previous one, so only the latest subscriber is
				// notified.
				_closed = null;
				_closed += value;
			}
			remove { _closed -= value; }
		}


		public void ShowChatInput()
		{
			((IChatInputWindowView)View).SetParameters(_lastColor, _maxChars);
			ShowView(true);
		}


		private void ViewOnClosed(WindowButtonType buttonType, string message, Color color)
		{
			if (buttonType == WindowButtonType.Positive)
			{
				Close(false);
			}

			// The color is written back only when it changed, using the format the constructor
			// parses.
			if (color != _lastColor)
			{
				_lastColor = color;
				_optionsService.SetChatMessageColor(string.Format("{0};{1};{2}", _lastColor.r, _lastColor.g, _lastColor.b));
			}

			OnClosed(buttonType, message, color);
		}

		private void OnClosed(WindowButtonType buttonType, string message, Color color)
		{
			var action = _closed;
			if (action != null) action(buttonType, message, color);
		}
	}
}
