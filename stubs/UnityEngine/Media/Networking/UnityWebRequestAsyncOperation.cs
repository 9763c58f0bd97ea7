// Stand-in for Unity's UnityWebRequestAsyncOperation (not the engine): done when the request's answer is in.
namespace UnityEngine.Networking
{
    /// <summary>
    /// A sent web request that a coroutine can wait for.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;

        public override bool isDone => request.isDone;
    }
}
