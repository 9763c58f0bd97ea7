// Stand-in for Unity's Gizmos (not the engine): editor drawing, which draws nothing here.
namespace UnityEngine
{
    /// <summary>
    /// Editor drawing; nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
