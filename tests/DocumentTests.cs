using System;
using System.Linq;
using SpeechMagic.InterActive.Editor.Internal.Simple;
using SpeechMagic.InterActive.Editor.TextInterface;
using SpeechMagic.InterActive.Internal;
using SmIaTI = SpeechMagic.Interop.SmIaInternalTI;
using Stubs;
using Xunit;

namespace SimpleDocumentTests
{
    public class DocumentTests
    {
        /// <summary>
        /// Pairs both selection ends so that one Assert.Equal checks them together.
        /// </summary>
        private static (int, int) Selection(SimpleDictationArea area)
        {
            return (area.SelectionStart, area.SelectionEnd);
        }

        // An IntPtr or an int handle attaches; any other type is refused with one
        // FatalError trace and leaves the handle as it was.
        [Fact]
        public void InitializeTakesAHandleOnly()
        {
            IntPtr handle = EditControlStub.CreateEditControl();
            SimpleDocument byPtr = new SimpleDocument();
            SimpleDocument byInt = new SimpleDocument();
            Assert.True(byPtr.Initialize(handle, null));
            Assert.True(byInt.Initialize((int)handle, null));
            ((IDictationArea)byPtr.GetFactory().NewArea(1, AreaType.Dictation, byPtr, null)).SetText("shared");

            // The recorder lives only around the refused call, and the filter keeps just its
            // FatalError lines.
            using (TraceRecorder recorder = new TraceRecorder())
            {
                Assert.False(byInt.Initialize("not a handle", null));
                // The line follows SmIaTrace.Write's "component location [level] text" layout,
                // with a component name other than TextDocumentLog's.
                Assert.Equal(new[] { "SmIaSimpleDocument SimpleDocument::Initialize [FatalError] Initialize failed: unknown object type passed to method" },
                    recorder.Lines.Where(line => line.Contains("[FatalError]")));
            }
            // Text written through byPtr's area reads back through a new area of byInt, so byInt
            // still holds the shared handle after the refusal.
            Assert.Equal("shared", Host.Text((IDictationArea)byInt.GetFactory().NewArea(1, AreaType.Dictation, byInt, null)));
        }

        // A caret is no selection; UP collapses to the start, DOWN to the end.
        [Fact]
        public void ClearSelectionCollapsesToTheChosenEnd()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("0123456789", out area);
            area.SelectFromTo(3, 8);
            Assert.True(doc.IsSelection());
            // With (3, 8) selected, UP leaves the caret at 3 and DOWN at 8; IsSelection turns
            // false once start equals end.
            doc.ClearSelection(Direction.UP);
            Assert.Equal((3, 3), Selection(area));
            Assert.False(doc.IsSelection());

            area.SelectFromTo(3, 8);
            doc.ClearSelection(Direction.DOWN);
            Assert.Equal((8, 8), Selection(area));
        }

        // The document keeps one stored selection.
        [Fact]
        public void RestoreSelectionPutsTheStoredPairBack()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("0123456789", out area);
            area.SelectFromTo(2, 4);
            doc.StoreSelection();
            Assert.False(doc.HasSelectionChanged());
            // A change of either end counts: (2, 5) moves only the end, (1, 4) only the start.
            area.SelectFromTo(2, 5);
            Assert.True(doc.HasSelectionChanged());
            area.SelectFromTo(1, 4);
            Assert.True(doc.HasSelectionChanged());

            // RestoreSelection returns true and puts (2, 4) back, which then matches the stored
            // pair again.
            Assert.True(doc.RestoreSelection());
            Assert.Equal((2, 4), Selection(area));
            Assert.False(doc.HasSelectionChanged());
        }

        // Each selection object keeps its own pair.
        [Fact]
        public void EachSelectionObjectKeepsItsOwnPair()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("0123456789", out area);
            area.SelectFromTo(1, 2);
            // GetTextSelection(true) stores the current selection in the object it returns, so
            // first keeps (1, 2) and second (3, 5); only first differs from the current (3, 5).
            TextSelection first = doc.GetTextSelection(true);
            area.SelectFromTo(3, 5);
            TextSelection second = doc.GetTextSelection(true);
            Assert.True(first.HasSelectionChanged());
            Assert.False(second.HasSelectionChanged());

            first.Restore();
            Assert.Equal((1, 2), Selection(area));
            second.Restore();
            Assert.Equal((3, 5), Selection(area));
        }

        [Fact]
        public void SelectionObjectNeverStoredThrows()
        {
            // A selection object that never stored a pair throws IaException instead of answering.
            Assert.Throws<IaException>(() => new InternalSimpleSelection().HasSelectionChanged());
        }

        // DOWN searches from the selection end and selects the match, so a repeat finds
        // the next.
        [Fact]
        public void FindTextDownFindsEachMatchInTurn()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("ab ab ab", out area);
            // The first search finds "ab" at 0 to 2; the second starts from that end, 2, and finds
            // 3 to 5.
            Assert.True(doc.FindText("ab", Direction.DOWN));
            Assert.Equal((0, 2), Selection(area));
            Assert.True(doc.FindText("ab", Direction.DOWN));
            Assert.Equal((3, 5), Selection(area));
        }

        // UP takes the nearest match that lies wholly before the selection start; none: the selection stays.
        [Fact]
        public void FindTextUpStepsBackThroughEarlierMatches()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("ab ab ab", out area);
            area.SelectFromTo(1, 1);
            // With the caret at 1, the match 0 to 2 is not wholly before it, so the search fails.
            Assert.False(doc.FindText("ab", Direction.UP));
            Assert.Equal((1, 1), Selection(area));

            area.SelectFromTo(7, 7);
            // From 7, the match 6 to 8 ends past the start, so 3 to 5 is nearest; searching again
            // from 3 gives 0 to 2.
            Assert.True(doc.FindText("ab", Direction.UP));
            Assert.Equal((3, 5), Selection(area));
            Assert.True(doc.FindText("ab", Direction.UP));
            Assert.Equal((0, 2), Selection(area));
        }

        // The text around the selection, the cursor at the join, the selection kept.
        [Fact]
        public void CursorSurroundingsLeaveOutTheSelectionAndKeepIt()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("abcdef", out area);
            area.SelectFromTo(2, 4);
            string text = null;
            int cursor = -1;
            // "cd" at 2 to 4 is left out, giving "abef" with the cursor at 2 where the two sides
            // join; five words each way is more than the text holds.
            doc.GetCursorSurroundings(5, 5, ref text, ref cursor);
            Assert.Equal("abef", text);
            Assert.Equal(2, cursor);
            Assert.Equal((2, 4), Selection(area));
        }

        // leftData lists the document's areas with their text; rightData stays null.
        [Fact]
        public void SurroundingsListTheAreasWithTheirText()
        {
            SimpleDictationArea area;
            SimpleDocument doc = Host.NewDocument("hello", out area);
            SmIaTI.SSurroundingData[] leftData, rightData;
            // The single entry covers the whole area, 0 to 5, not only the positions 1 and 2
            // passed in; its id is the 1 that Host gives.
            doc.GetSurroundings(1, 2, 5, 5, out leftData, out rightData);
            SmIaTI.SSurroundingData entry = Assert.Single(leftData);
            Assert.Equal((1, 0, 5, "hello"), (entry.areaId, entry.startPos, entry.endPos, entry.text));
            Assert.Null(rightData);
        }
    }
}
