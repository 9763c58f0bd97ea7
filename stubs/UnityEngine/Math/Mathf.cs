// Stand-in for Unity's Mathf (not the engine): the functions and constants the game's scripts use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths helpers with Unity's names.
    /// </summary>
    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Abs(float f) => Math.Abs(f);

        public static float Acos(float f) => MathF.Acos(f);

        public static float Min(float a, float b) => a < b ? a : b;

        public static int Min(int a, int b) => a < b ? a : b;

        public static float Max(float a, float b) => a > b ? a : b;

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }
    }
}
