/*
 * Part of the editor framework that the simple document builds on: tracing and the framework's
 * exception. MethodTrace writes one line for a call; a TextDocumentLog made in a using block traces
 * the entry when it is made and the leave when it is disposed. Every line goes through
 * SmIaTrace.Write to the System.Diagnostics trace listeners.
 */
using System;

namespace SpeechMagic.InterActive.Internal
{
    /// <summary>
    /// The level of a trace line
    /// </summary>
    public enum SmIaErrorLevel
    {
        FatalError,
        MethodTrace
    }

    /// <summary>
    /// Writes trace lines to the trace listeners
    /// </summary>
    public static class SmIaTrace
    {
        /// <summary>
        /// Writes one line: component, location, level and text.
        /// </summary>
        public static void Write(string component, string location, string text, SmIaErrorLevel level)
        {
            System.Diagnostics.Trace.WriteLine(String.Format("{0} {1} [{2}] {3}", component, location, level.ToString("G"), text));
        }
    }

    /// <summary>
    /// Traces the methods of the text document classes
    /// </summary>
    public class TextDocumentLog : IDisposable
    {
        private const string Component = "TextDocument";
        private readonly string location;

        /// <summary>
        /// Traces the entry of a method; Dispose traces its leave.
        /// </summary>
        public TextDocumentLog(string className, string method, params object[] paramList)
        {
            location = className + "::" + method;
            SmIaTrace.Write(Component, location, "enter (" + String.Join(",", paramList) + ")", SmIaErrorLevel.MethodTrace);
        }

        /// <summary>
        /// Traces one call of a method with its parameters.
        /// </summary>
        public static void MethodTrace(string className, string method, object[] paramList)
        {
            SmIaTrace.Write(Component, className + "::" + method, "(" + String.Join(",", paramList) + ")", SmIaErrorLevel.MethodTrace);
        }

        public void Dispose()
        {
            SmIaTrace.Write(Component, location, "leave", SmIaErrorLevel.MethodTrace);
        }
    }

    /// <summary>
    /// Thrown when the framework is used in a way it does not support
    /// </summary>
    public class IaException : Exception
    {
        public IaException(string message)
            : base(message)
        {
        }
    }
}
