/*
 * Swipe directions as bit values; Down is 1 << 4 = 16, skipping 8, so Vertical is 4 | 16 = 20 and
 * All is 23.
 */
using UnityEngine;

namespace Prime31
{
    public enum SwipeDirection
    {
        Left = 1 << 0,
        Right = 1 << 1,
        Up = 1 << 2,
        Down = 1 << 4,

        Horizontal = Left | Right,
        Vertical = Up | Down,
        All = Left | Right | Up | Down,
    };
}
