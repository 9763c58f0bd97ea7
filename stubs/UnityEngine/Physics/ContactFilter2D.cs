// Stand-in for Unity's ContactFilter2D (not the engine): which colliders a query keeps.
namespace UnityEngine
{
    /// <summary>
    /// Query filter: triggers kept only when useTriggers; layers limited when useLayerMask.
    /// </summary>
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask layerMask)
        {
            this.layerMask = layerMask;
            useLayerMask = true;
        }
    }
}
