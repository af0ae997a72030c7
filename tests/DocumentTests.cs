using System.Linq;
using SpeechMagic.InterActive.Editor.Internal.Simple;
using Xunit;

namespace SimpleDocumentTests
{
    public class DocumentTests
    {
        // Job 1: any type but a handle is refused with one FatalError trace.
        [Fact]
        public void InitializeRefusesOtherTypesWithAFatalErrorTrace()
        {
            SimpleDocument doc = new SimpleDocument();
            using (TraceRecorder recorder = new TraceRecorder())
            {
                Assert.False(doc.Initialize("not a handle", null));
                Assert.Equal(new[] { "SmIaSimpleDocument SimpleDocument::Initialize [FatalError] Initialize failed: unknown object type passed to method" },
                    recorder.Lines.Where(line => line.Contains("[FatalError]")));
            }
        }
    }
}
