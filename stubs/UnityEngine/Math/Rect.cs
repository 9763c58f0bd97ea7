// Stand-in for Unity's Rect (not the engine): the members the game's scripts use.
namespace UnityEngine
{
    /// <summary>
    /// A screen rectangle given by its corner position, width and height.
    /// </summary>
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rect(Vector2 position, Vector2 size)
            : this(position.x, position.y, size.x, size.y)
        {
        }

        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
    }
}
