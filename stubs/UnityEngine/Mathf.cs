// Stand-in for Unity's Mathf, Random and Time; Unity is not on these machines.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        /// <summary>
        /// As in Unity, t is clamped to 0..1, so the result never passes a or b.
        /// </summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// One generator for every caller, so the lock keeps callers on other threads from
        /// corrupting it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            lock (generator)
            {
                return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
            }
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}
