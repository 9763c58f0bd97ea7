// Stand-in for Unity's Quaternion (not the engine): only the identity rotation is used.
namespace UnityEngine
{
    /// <summary>
    /// A rotation held as its four components; the stand-in does not apply rotations.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
    }
}
