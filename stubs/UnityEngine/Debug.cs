// Stand-in for Unity's Debug, Input, Application and script attributes; Unity is not on these machines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The console is Unity's log here: every message goes to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
    }

    /// <summary>
    /// The keyboard is a device and is not here: an axis reads the value that a caller last set
    /// with SetAxis, else 0.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    /// <summary>
    /// Quit ends nothing itself: as in Unity, it raises quitting, and the host that runs the
    /// player loop stops on it.
    /// </summary>
    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) => this.tooltip = tooltip;
    }

    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
