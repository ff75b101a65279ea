/*
 * Login and logout, publish permission requests, feed sharing, friend invites and screenshot
 * posting. Outcomes arrive through events, separate ones for already logged in, failed and
 * succeeded logins, and boolean results for sharing and permission grants. The token, user id and
 * granted permissions are read-only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planet.Service.Facebook
{
	public interface IFacebookService
	{
		event Action FacebookAlreadyLogin;
		event Action FacebookLoginFailed;
		event Action FacebookLoginSucceeded;
		event Action<bool> FeedShared;
		event Action<bool> PublishPermissionGranted;

		bool IsLoggedIn { get; }
		bool IsPublishPermissionsGranted { get; }
		IEnumerable<string> Permissions { get; }
		string Token { get; }
		string UserId { get; }

		void CallFacebookLoginForPublish();
		/// <summary>
		/// The link is a Uri, so callers must build a valid absolute or relative Uri before
		/// sharing.
		/// </summary>
		void FeedShare(Uri link, string linkName);
		void InviteFriends();
		void Login();
		void Logout();
		void PostScreenshotToFacebook(Texture2D texture, string message);
		/// <summary>
		/// Separate from Logout, so event subscriptions can be reset without ending the session.
		/// </summary>
		void ResetSubscriptions();
	}
}
