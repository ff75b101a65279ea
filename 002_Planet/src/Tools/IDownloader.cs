/*
 * Starts configuration and image downloads by URI, and results come through events.
 * ImageDownloaded carries the UnityWebRequest with an object of the same type as DownloadImage's
 * meta.
 */
using System;
using UnityEngine.Networking;

namespace Planet.Tools
{
    public interface IDownloader
    {
        event Action<string> ConfigurationDownloaded;
        event Action<UnityWebRequest, object> ImageDownloaded;

        void DownloadConfiguration(string uri);

        void DownloadImage(string uri, object meta);
    }
}
