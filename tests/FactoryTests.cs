/*
 * Checks that SimpleDocument's factory makes dictation areas, area collections and visualisation
 * guards bound to the document, and how the document's own collection and its slaves hand out the
 * areas the host adds.
 */
using System.Linq;
using SpeechMagic.InterActive.Editor.Internal.Simple;
using SpeechMagic.InterActive.Editor.TextInterface;
using SpeechMagic.InterActive.Internal;
using Xunit;

namespace SimpleDocumentTests
{
    public class FactoryTests
    {
        // One factory per document, making areas, collections and guards bound to it.
        [Fact]
        public void FactoryMakesObjectsBoundToTheDocument()
        {
            SimpleDocument doc = new SimpleDocument();
            Factory factory = doc.GetFactory();
            // Repeated GetFactory calls return the same object.
            Assert.Same(factory, doc.GetFactory());

            // The area keeps the id 4 given to NewArea.
            SimpleDictationArea area = Assert.IsType<SimpleDictationArea>(factory.NewArea(4, AreaType.Dictation, doc, null));
            Assert.Equal(4, area.Id);
            Assert.Equal(AreaType.Dictation, area.Type);
            Assert.Same(doc, Assert.IsType<SimpleAreaCollection>(factory.NewAreaCollection(doc)).Document);
            VisualisationGuard guard = Assert.IsType<SimpleVisualisationGuard>(factory.NewVisualisationGuard(doc));
            Assert.Same(doc, guard.Document);
            // A new guard highlights autotext in 0x00ff00, and Check on a document without areas
            // returns without throwing.
            Assert.Equal(0x00ff00, guard.AutotextHighlightColor);
            guard.Check();
        }

        [Fact]
        public void NewAreaOfAnotherTypeThrowsNamingIt()
        {
            SimpleDocument doc = new SimpleDocument();
            // Only Dictation is made; the Command type is refused with its name in the message.
            IaException e = Assert.Throws<IaException>(() => doc.GetFactory().NewArea(1, AreaType.Command, doc, null));
            Assert.Contains("Command", e.Message);
        }
    }

    public class AreaCollectionTests
    {
        // The document's own collection holds what the host adds, and GetCurrentArea
        // returns the last area.
        [Fact]
        public void CurrentAreaIsTheAreaTheHostAdded()
        {
            SimpleDocument doc = new SimpleDocument();
            // -1 is no defined CursorPosition, so the assertions show GetCurrentArea writes
            // CURSOR_INSIDE_AREA even when it returns null for a document with no areas.
            CursorPosition pos = (CursorPosition)(-1);
            Assert.Null(doc.GetCurrentArea(ref pos));
            Assert.Equal(CursorPosition.CURSOR_INSIDE_AREA, pos);

            Area first = doc.GetFactory().NewArea(1, AreaType.Dictation, doc, null);
            Area second = doc.GetFactory().NewArea(2, AreaType.Dictation, doc, null);
            doc.Areas.Add(first);
            doc.Areas.Add(second);

            Assert.Same(second, doc.GetCurrentArea(ref pos));
            // Both areas were added, yet enumerating the collection yields only the last one,
            // second.
            Assert.Equal(new[] { second }, doc.Areas.Cast<Area>());
            Assert.Equal(CursorPosition.CURSOR_INSIDE_AREA, doc.GetRelativeCursorPos(1));
        }

        [Fact]
        public void SlaveSharesTheAreasAndRecordsTheOptions()
        {
            SimpleDocument doc = new SimpleDocument();
            AreaCollection.AreaFilterOptions options = new AreaCollection.AreaFilterOptions();
            options.Sorted = true;
            options.ExpandDirection = Direction.UP;
            // The slave is taken before the area is added, yet enumerates it, so it reads the same
            // areas as the document's collection.
            AreaCollection slave = doc.Areas.GetSlave(options);
            Area area = doc.GetFactory().NewArea(3, AreaType.Dictation, doc, null);
            doc.Areas.Add(area);

            Assert.Equal(new[] { area }, slave.Cast<Area>());
            Assert.Equal(options, slave.FilterOptions);
        }
    }
}
