/*
 * A block that keeps ticking its children while its own Wait reports Continue, and once that timer
 * stops continuing it resets the children and fails.
 */
using UnityEngine;

namespace BTAI
{
    public class WhileTimer : Block
    {
        public System.Func<bool> fn;

        private Wait wait;
        public WhileTimer(float time)
        {
            this.wait = new Wait(time);
        }

        public override BTState Tick()
        {
            // The children's result is ignored, so until time runs out the block always reports
            // Continue.
            if (wait.Tick() == BTState.Continue)
            {
                base.Tick();
            } else
            {
                ResetChildren();
                return BTState.Failure;
            }

            return BTState.Continue;
        }
    }
}
