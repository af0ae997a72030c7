/*
 * Plays the host of the simple document: makes an edit control through the stand-in, attaches a
 * SimpleDocument to its handle, adds a dictation area made by the document's factory to the
 * document's areas, dictates the text given, finds the word given going DOWN, and prints what the
 * document reports.
 */
using System;
using SpeechMagic.InterActive.Editor.TextInterface;
using SpeechMagic.InterActive.Editor.Internal.Simple;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: dotnet run --project example -- \"<text>\" <word>");
                return 1;
            }
            SimpleDocument document = new SimpleDocument();
            document.Initialize(Stubs.EditControlStub.CreateEditControl(), null);
            SimpleDictationArea area = (SimpleDictationArea)document.GetFactory().NewArea(1, AreaType.Dictation, document, null);
            document.Areas.Add(area);

            area.SetText(args[0]);
            ISplitInfo splitInfo;
            Console.WriteLine("text: " + area.GetText(out splitInfo));
            bool found = document.FindText(args[1], Direction.DOWN);
            Console.WriteLine(String.Format("found \"{0}\": {1}, selection {2} to {3}", args[1], found, area.SelectionStart, area.SelectionEnd));

            string text = "";
            int cursor = 0;
            document.GetCursorSurroundings(0, 0, ref text, ref cursor);
            Console.WriteLine(String.Format("cursor surroundings: \"{0}\", cursor at {1}", text, cursor));

            CursorPosition position = CursorPosition.CURSOR_INSIDE_AREA;
            Console.WriteLine("current area: " + document.GetCurrentArea(ref position).Id);
            return 0;
        }
    }
}
