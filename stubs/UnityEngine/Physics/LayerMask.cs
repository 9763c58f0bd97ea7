// Stand-in for Unity's LayerMask (not the engine): a bit mask of GameObject.layer values.
namespace UnityEngine
{
    /// <summary>
    /// A set of layers as bits (layer n is 1 &lt;&lt; n); converts to and from int.
    /// </summary>
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        public int value
        {
            get => m_Mask;
            set => m_Mask = value;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }
}
