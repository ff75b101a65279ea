/*
 * Runs web downloads as coroutines on the injected executor and reports results through events
 * rather than return values. Configuration downloads deliver the page text, or an empty string on
 * any failure. Image downloads hand subscribers the request itself along with the caller's meta
 * object. Because of this, callers must subscribe before starting a download.
 */
using System;
using System.Collections;
using Planet.Tools.Engine.CoroutineExecutor;
using UnityEngine;
using UnityEngine.Networking;

namespace Planet.Tools
{
	public class Downloader : IDownloader
	{
		readonly ICoroutineExecutor _coroutineExecutor;

		public Downloader(ICoroutineExecutor coroutineExecutor)
		{
			_coroutineExecutor = coroutineExecutor;
		}

		public event Action<string> ConfigurationDownloaded;
		public event Action<UnityWebRequest, object> ImageDownloaded;

		public void DownloadConfiguration(string uri)
		{
			_coroutineExecutor.StartCoroutine(DownloadConfigurationCoroutine(uri));
		}

		public void DownloadImage(string uri, object meta)
		{
			_coroutineExecutor.StartCoroutine(DownloadImageCoroutine(uri, meta));
		}

		IEnumerator DownloadConfigurationCoroutine(string uri)
		{
			using (UnityWebRequest result = Tools.OpenURL(uri))
			{
				// When OpenURL gives no request, subscribers still receive an empty string, so
				// they are always notified.
				if (result == null)
				{
					OnDownloadCompleted(string.Empty);
					yield break;
				}

				// UnityWebRequest.timeout is in seconds, so a configuration download gets 5
				// seconds and an image download gets 15.
				result.timeout = 5;
				yield return result.SendWebRequest();

				if (string.IsNullOrEmpty(result.error))
				{
					OnDownloadCompleted(result.downloadHandler.text);
				}
				else
				{
					SLogger.LogError("Downloading configuration " + uri + " ERROR: " + result.error);
					OnDownloadCompleted(string.Empty);
				}
			}
		}

		IEnumerator DownloadImageCoroutine(string uri, object meta)
		{
			using (UnityWebRequest result = Tools.DownloadImage(uri))
			{
				result.timeout = 15;
				yield return result.SendWebRequest();
				// No error check is done here, so subscribers must inspect result.error
				// themselves. The request is disposed as soon as this handler returns, so its data
				// must be read during the callback.
				OnImageDownloaded(result, meta);
			}
		}

		void OnDownloadCompleted(string pageText)
		{
			if (ConfigurationDownloaded != null)
				ConfigurationDownloaded(pageText);
		}

		void OnImageDownloaded(UnityWebRequest result, object meta)
		{
			if (ImageDownloaded != null)
				ImageDownloaded(result, meta);
		}
	}
}
