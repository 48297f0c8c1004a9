using System.Net;

namespace FenbeTec.Classes
{
    /// <summary>
    /// Downloads of the files the services render.
    /// </summary>
    public static class RemoteFunctions
    {
        /// <summary>
        /// The bytes served at the URL.
        /// </summary>
        public static byte[] GetURLBytes(string url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadData(url);
            }
        }
    }
}
