using System.Collections.Generic;

namespace BTAI
{
    /// <summary>
    /// Ticks its children one at a time, moving on (and wrapping) when the current one ends.
    /// </summary>
    public class Block : BTNode
    {
        private readonly List<BTNode> children = new List<BTNode>();
        private int activeChild;

        public Block OpenBranch(params BTNode[] children)
        {
            this.children.AddRange(children);
            return this;
        }

        public override BTState Tick()
        {
            if (children.Count > 0 && children[activeChild].Tick() != BTState.Continue)
            {
                activeChild = (activeChild + 1) % children.Count;
            }
            return BTState.Continue;
        }

        public void ResetChildren()
        {
            activeChild = 0;
        }
    }
}
