using System.Collections.Generic;
using System.Diagnostics;
using SpeechMagic.InterActive.Editor.Internal.Simple;
using SpeechMagic.InterActive.Editor.TextInterface;
using SpeechMagic.InterActive.Internal;
using Xunit;

// The trace listeners are shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SimpleDocumentTests
{
    /// <summary>
    /// Records the lines written to the trace listeners while it is alive.
    /// </summary>
    public sealed class TraceRecorder : TraceListener
    {
        public readonly List<string> Lines = new List<string>();

        public TraceRecorder()
        {
            Trace.Listeners.Add(this);
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            Lines.Add(message);
        }

        protected override void Dispose(bool disposing)
        {
            Trace.Listeners.Remove(this);
            base.Dispose(disposing);
        }
    }

    public class TraceTests
    {
        // MethodTrace and the scoped SimpleDocumentLog write their lines through
        // SmIaTrace.Write; SimpleDocumentLog.Trace is checked with Initialize.
        [Fact]
        public void EachTraceWritesComponentLocationLevelAndText()
        {
            using (TraceRecorder recorder = new TraceRecorder())
            {
                TextDocumentLog.MethodTrace("Caller", "Method", new object[] { "a", 1 });
                SimpleDocument doc = new SimpleDocument();
                doc.GetFactory().NewArea(7, AreaType.Dictation, doc, null);

                Assert.Contains("TextDocument Caller::Method [MethodTrace] (a,1)", recorder.Lines);
                Assert.Contains("TextDocument SimpleFactory::NewArea [MethodTrace] enter (7,Dictation)", recorder.Lines);
                Assert.Contains("TextDocument SimpleFactory::NewArea [MethodTrace] leave", recorder.Lines);
            }
        }
    }
}
