using UnityEngine;

namespace BTAI
{
    /// <summary>
    /// Continues until its seconds have passed since its first tick, then succeeds and starts over.
    /// </summary>
    public class Wait : BTNode
    {
        private readonly float seconds;
        private bool started;
        private float startTime;

        public Wait(float seconds)
        {
            this.seconds = seconds;
        }

        public override BTState Tick()
        {
            if (!started)
            {
                started = true;
                startTime = Time.time;
            }

            if (Time.time - startTime >= seconds)
            {
                started = false;
                return BTState.Success;
            }
            return BTState.Continue;
        }
    }
}
