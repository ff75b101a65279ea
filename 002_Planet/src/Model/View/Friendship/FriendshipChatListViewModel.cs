/*
 * Builds the chat window's rows from a chat history. Initialize stores the history, using an empty
 * list for null, and the friendship status. Reset drops the cached rows so that Items rebuilds
 * them on the next read. Each row pairs the message text with its IsMine flag.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.View.Game.Windows.ListWindows;
using Planet.Tools;

namespace Planet.Model.View.Friendship
{
	internal class FriendshipChatListViewModel : IFriendshipChatListViewModel
	{
		public FriendshipStatus? SelectedUserStatus { get; private set; }

		private List<Couple<string, object>> _items;
		public List<Couple<string, object>> Items
		{
			get
			{
				// Rows are rebuilt only after Reset or Initialize. Messages added to the history
				// list later stay hidden until Reset is called.
				if (_items == null)
				{
                    _items = new List<Couple<string, object>>(_list.Count);
                    foreach (var message in _list)
                    {
                        _items.Add(new Couple<string, object>(message.Message, message.IsMine));
                    }
                }

				return _items;
			}
		}

		public void Initialize(List<ChatMessage> chatHistory, FriendshipStatus? friendshipStatus)
		{
			SelectedUserStatus = friendshipStatus;

			if (chatHistory == null)
			{
				_list = new List<ChatMessage>();
			}
			else
			{
				_list = chatHistory;
			}
			Reset();
		}

		public bool IsValid(object value)
		{
			return true;
		}

		public void Reset()
		{
			_items = null;
		}

	    private List<ChatMessage> _list = new List<ChatMessage>();
	}
}
