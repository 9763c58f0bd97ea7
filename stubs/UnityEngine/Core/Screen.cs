// Stand-in for Unity's Screen (not the engine): a fixed size.
namespace UnityEngine
{
    /// <summary>
    /// The screen, 1920 by 1080.
    /// </summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
