// Stand-in for Unity's Vector2Int (not the engine): the members the game's scripts use.
namespace UnityEngine
{
    /// <summary>
    /// A 2D vector of ints that converts implicitly to Vector2.
    /// </summary>
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector2Int v) => new Vector2(v.x, v.y);
    }
}
