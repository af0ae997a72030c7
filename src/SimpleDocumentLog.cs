/*
 * Provides logging for the simple document: the constructor passes class, method and parameters to
 * TextDocumentLog for scoped tracing inside using blocks, and Trace writes a single message
 * located as "Class::Method" at the given error level.
 */
using SpeechMagic.InterActive.Internal;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    internal sealed class SimpleDocumentLog : TextDocumentLog
    {
        public SimpleDocumentLog(string className, string method, params object[] paramList) :
            base(className, method, paramList)
        {
        }
        public static void Trace(string className, string method, string text, SmIaErrorLevel level)
        {
            // We need to specify the component name for SmIaSimpleDocument explicitly, as otherwise
            // the method is prefixed with our assembly name
            SmIaTrace.Write("SmIaSimpleDocument", className + "::" + method, text, level);
        }
    }
}
