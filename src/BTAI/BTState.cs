/*
 * Result a behaviour tree node returns from each Tick call.
 */
using UnityEngine;

namespace BTAI
{
    public enum BTState
    {
        Failure,
        Success,
        Continue,
        Abort
    }
}
