using System;
using SpeechMagic.InterActive.Editor.Internal.Simple;
using SpeechMagic.InterActive.Editor.TextInterface;
using Stubs;
using Xunit;

namespace SimpleDocumentTests
{
    /// <summary>
    /// Does the host's part: a document attached to a new control of the stand-in, with a
    /// dictation area from its factory added to its areas.
    /// </summary>
    internal static class Host
    {
        public static SimpleDocument NewDocument(string text, out SimpleDictationArea area)
        {
            SimpleDocument doc = new SimpleDocument();
            doc.Initialize(EditControlStub.CreateEditControl(), null);
            area = (SimpleDictationArea)doc.GetFactory().NewArea(1, AreaType.Dictation, doc, null);
            doc.Areas.Add(area);
            area.SetText(text);
            return doc;
        }

        public static string Text(IDictationArea area)
        {
            ISplitInfo splitInfo;
            return area.GetText(out splitInfo);
        }
    }

    public class AreaTests
    {
        // The dictation area reads and writes the text and selection of the whole control.
        [Fact]
        public void DictationAreaReadsAndWritesTheControl()
        {
            SimpleDictationArea area;
            Host.NewDocument("hello world", out area);

            area.SetTextFromTo("there", 6, 11);
            ISplitInfo splitInfo;
            Assert.Equal("hello there", area.GetText(out splitInfo));
            Assert.Null(splitInfo);

            area.SelectFromTo(5, 5);
            area.ReplaceSelection(",");
            Assert.Equal("hello, there", Host.Text(area));
            Assert.Equal(6, area.SelectionStart);
            Assert.Equal(6, area.SelectionEnd);
            Assert.Equal(12, area.Length);
            Assert.Equal(AreaType.Dictation, area.Type);
        }

        // The area spans the control; the cursor moves to its ends, Delete(true) empties it.
        [Fact]
        public void AreaSpansTheControl()
        {
            SimpleDictationArea area;
            Host.NewDocument("abc", out area);
            Assert.Equal(0, area.StartPosition);
            Assert.Equal(3, area.EndPosition);
            Assert.Throws<NotImplementedException>(() => area.StartPosition = 1);
            Assert.Throws<NotImplementedException>(() => area.EndPosition = 1);

            area.Select();
            Assert.Equal((0, 3), (area.SelectionStart, area.SelectionEnd));
            area.SetCursorToStart();
            Assert.Equal((0, 0), (area.SelectionStart, area.SelectionEnd));
            area.SetCursorToEnd();
            Assert.Equal((3, 3), (area.SelectionStart, area.SelectionEnd));

            area.Delete(false);
            Assert.Equal("abc", Host.Text(area));
            area.Delete(true);
            Assert.Equal("", Host.Text(area));
        }

        [Fact]
        public void ShowFalseHidesTheTextAndShowTrueBringsItBackOnce()
        {
            SimpleDictationArea area;
            Host.NewDocument("abc", out area);
            area.Show(false);
            Assert.Equal("", Host.Text(area));
            area.Show(true);
            Assert.Equal("abc", Host.Text(area));

            // Nothing is stored any more, so Show(true) leaves later edits alone.
            area.SetText("new");
            area.Show(true);
            Assert.Equal("new", Host.Text(area));
        }
    }
}
