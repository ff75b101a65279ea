/*
 * A chat line with its text, whether the local user sent it, and whether it has been read. It
 * serializes through ISerializable. The constructor and GetObjectData use the same nameof keys, so
 * renaming a property changes its stored key.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Model.View.Friendship
{
	[Serializable]
	public class ChatMessage : ISerializable
	{
		public bool IsMine
		{
			get;
			set;
		}

		public bool IsRead
		{
			get;
			set;
		}

		public string Message
		{
			get; set;
		}

		public ChatMessage(string message, bool isMine, bool isRead)
		{
			Message = message;
			IsMine  = isMine;
			IsRead  = isRead;
		}

		protected ChatMessage(SerializationInfo info, StreamingContext context)
		{
			Message = info.GetString(nameof(Message));
			IsMine  = info.GetBoolean(nameof(IsMine));
			IsRead  = info.GetBoolean(nameof(IsRead));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(nameof(Message), Message);
			info.AddValue(nameof(IsMine), IsMine);
			info.AddValue(nameof(IsRead), IsRead);
		}
	}
}
