// Stand-in for Unity's Camera (not the engine): an orthographic view mapped onto the screen.
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera centred on its transform, orthographicSize world units from centre to top.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        private float m_OrthographicSize = 5;

        public float orthographicSize
        {
            get => m_OrthographicSize;
            set => m_OrthographicSize = value;
        }

        /// <summary>
        /// Screen pixels from the bottom left; z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            float halfHeight = m_OrthographicSize;
            float halfWidth = m_OrthographicSize * Screen.width / Screen.height;
            return new Vector3(
                (offset.x / halfWidth + 1) / 2 * Screen.width,
                (offset.y / halfHeight + 1) / 2 * Screen.height,
                offset.z);
        }
    }
}
