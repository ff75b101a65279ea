/*
 * Implements IFacebookService without a live Facebook session. The status properties always report
 * a logged-out user with empty values, and most actions do nothing. Only FeedShare has an effect:
 * it opens the web sharer for a link. Nothing here raises the login events, and FeedShared is
 * raised only through OnFeedShared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planet.Service.Facebook
{
	public class FacebookService : IFacebookService
	{
		public event Action FacebookAlreadyLogin;
		public event Action FacebookLoginFailed;
		public event Action FacebookLoginSucceeded;
		public event Action<bool> FeedShared;
		public event Action<bool> PublishPermissionGranted;

		public bool IsLoggedIn { get { return false; } }
		public bool IsPublishPermissionsGranted { get { return false; } }
		public IEnumerable<string> Permissions { get { return new List<string>(); } }
		public string Token { get { return string.Empty; } }
		public string UserId { get { return string.Empty; } }

		public void CallFacebookLoginForPublish()
		{
		}

		public void FeedShare(Uri link, string linkName)
		{
			// The link must be absolute, because AbsoluteUri throws InvalidOperationException for
			// a relative Uri. linkName is not used.
			Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + link.AbsoluteUri);
		}

		public void InviteFriends()
		{
		}

		public void Login()
		{
		}

		public void Logout()
		{
		}

		public void PostScreenshotToFacebook(Texture2D texture, string message)
		{
		}

		public void ResetSubscriptions()
		{
			// Only the three login events are cleared, so FeedShared and PublishPermissionGranted
			// keep their subscribers.
			FacebookLoginFailed = null;
			FacebookLoginSucceeded = null;
			FacebookAlreadyLogin = null;
		}

		public void FBFeed()
		{
		}

		protected virtual void OnFeedShared(bool result)
		{
			if (FeedShared != null)
			{
				FeedShared(result);
			}
		}

		private void OnHideUnity(bool isunityshown)
		{
		}

		private void OnInitComplete()
		{
		}
	}
}
