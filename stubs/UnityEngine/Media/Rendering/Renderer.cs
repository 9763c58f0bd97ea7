// Stand-in for Unity's Renderer (not the engine): draws nothing, keeps material and sorting.
namespace UnityEngine
{
    /// <summary>
    /// Base of the components that draw; material gives this renderer its own copy, as Unity's does.
    /// </summary>
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material m_Material;
        private string m_SortingLayerName = "Default";
        private int m_SortingOrder;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.owner != this)
                {
                    m_Material = new Material(m_Material) { owner = this };
                }
                return m_Material;
            }
            set => m_Material = value;
        }

        public string sortingLayerName
        {
            get => m_SortingLayerName;
            set => m_SortingLayerName = value;
        }

        public int sortingOrder
        {
            get => m_SortingOrder;
            set => m_SortingOrder = value;
        }
    }
}
