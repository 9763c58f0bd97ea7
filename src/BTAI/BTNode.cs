namespace BTAI
{
    /// <summary>
    /// A behaviour tree node, ticked once per update.
    /// </summary>
    public abstract class BTNode
    {
        public abstract BTState Tick();
    }
}
