// Stand-in for UnityEngine.Debug (Unity engine core): log lines go to the console (Console.Out).
using System;

namespace UnityEngine
{
    /// <summary>
    /// The log: every line is written to Console.Out; warnings start with "Warning: ", errors with "Error: ".
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        public static void Log(object _message)
        {
            Console.Out.WriteLine(_message);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void LogWarning(object _message)
        {
            Console.Out.WriteLine("Warning: " + _message);
        }

        /// <summary>
        /// Logs an error.
        /// </summary>
        public static void LogError(object _message)
        {
            Console.Out.WriteLine("Error: " + _message);
        }

        /// <summary>
        /// Logs a formatted message.
        /// </summary>
        public static void LogFormat(string _format, params object[] _args)
        {
            Console.Out.WriteLine(string.Format(_format, _args));
        }
    }
}
