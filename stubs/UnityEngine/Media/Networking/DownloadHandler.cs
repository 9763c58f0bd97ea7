// Stand-in for Unity's DownloadHandler (not the engine): holds the body of a response.
using System;

namespace UnityEngine.Networking
{
    /// <summary>
    /// What a web request received; text is the body.
    /// </summary>
    public class DownloadHandler : IDisposable
    {
        public string text { get; internal set; } = "";

        public void Dispose()
        {
        }
    }
}
