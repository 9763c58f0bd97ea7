// Stand-in for Unity's Behaviour (not the engine): a component that can be enabled.
namespace UnityEngine
{
    /// <summary>
    /// A component with an enabled flag; a MonoBehaviour gets OnEnable/OnDisable when it changes.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.IsLive && gameObject.activeInHierarchy)
                {
                    b.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}
