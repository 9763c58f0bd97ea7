// Stand-in for Unity's Application (not the engine): Quit only records that quitting was asked.
namespace UnityEngine
{
    /// <summary>
    /// The running program.
    /// </summary>
    public static class Application
    {
        internal static bool quitRequested;

        public static bool isEditor => false;

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
