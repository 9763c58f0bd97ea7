// Stand-in for Unity's UnityWebRequest (not the engine): a real HTTP GET through HttpClient.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// An HTTP request, started by SendWebRequest; isNetworkError when no answer came.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly string url;
        private Task task;

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public bool isNetworkError { get; private set; }

        public string error { get; private set; }

        public bool isDone => task != null && task.IsCompleted;

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call starts another fetch here, whereas Unity throws once a request has
            // been sent.
            task = Fetch();
            return new UnityWebRequestAsyncOperation { request = this };
        }

        public void Dispose()
        {
            downloadHandler.Dispose();
        }

        private async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }
    }
}
