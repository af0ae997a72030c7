/*
 * Part of the editor framework: the document classes that a concrete document derives from.
 * TextDocumentBase holds the format strings, the document's area collection and the surroundings
 * data built from the areas' text. TextDocument declares the document operations and makes its
 * area collection through its own factory when it is constructed, so that the areas the caller adds
 * there are the ones the document works on.
 */
using System;
using System.Collections.Generic;
using SmIaTI = SpeechMagic.Interop.SmIaInternalTI;

namespace SpeechMagic.InterActive.Editor.TextInterface
{
    /// <summary>
    /// The direction of a search or of a collapsing selection
    /// </summary>
    public enum Direction
    {
        UP,
        DOWN
    }

    /// <summary>
    /// The cursor position relative to an area
    /// </summary>
    public enum CursorPosition
    {
        CURSOR_INSIDE_AREA
    }

    /// <summary>
    /// Provides the formatting and the area data of a document
    /// </summary>
    public abstract class TextDocumentBase
    {
        /// <summary>
        /// The indices of formatStringTable
        /// </summary>
        public enum FormatType
        {
            PARAGRAPH,
            DOUBLE_CR
        }

        #region Protected fields
        /// <summary>
        /// The text written for each FormatType
        /// </summary>
        protected string[] formatStringTable = new string[Enum.GetValues(typeof(FormatType)).Length];
        /// <summary>
        /// The document's areas
        /// </summary>
        protected AreaCollection areaCollection;
        #endregion

        /// <summary>
        /// Builds one entry for each of the document's areas that lies within startPos and endPos,
        /// with the area's id, start, end and text.
        /// </summary>
        protected SmIaTI.SSurroundingData[] BuildSurroundingAreaStruct(int startPos, int endPos)
        {
            List<SmIaTI.SSurroundingData> data = new List<SmIaTI.SSurroundingData>();
            foreach (Area area in areaCollection)
            {
                SmIaTI.SSurroundingData entry = new SmIaTI.SSurroundingData();
                entry.areaId = area.Id;
                entry.startPos = area.StartPosition;
                entry.endPos = area.EndPosition;
                if (entry.startPos < startPos || entry.endPos > endPos)
                    continue;
                entry.text = GetRawText(entry.startPos, entry.endPos);
                data.Add(entry);
            }
            return data.ToArray();
        }

        /// <summary>
        /// Reads the document's text between two positions.
        /// </summary>
        protected abstract string GetRawText(int startPos, int endPos);
    }

    /// <summary>
    /// Declares the operations of a document
    /// </summary>
    public abstract class TextDocument : TextDocumentBase
    {
        /// <summary>
        /// constructor - makes the document's area collection through its factory
        /// </summary>
        protected TextDocument()
        {
            areaCollection = GetFactory().NewAreaCollection(this);
        }

        /// <summary>
        /// The document's areas; the caller adds the areas it makes with the factory here.
        /// </summary>
        public AreaCollection Areas
        {
            get { return areaCollection; }
        }

        protected abstract int SelectionStart { get; set; }
        protected abstract int SelectionEnd { get; set; }
        public abstract bool MultipleAreasSupported { get; }

        public abstract IHybridArea InternalCreateAreaFromSelection(out ISplitInfo splitInfoLeft, out ISplitInfo splitInfoRight);
        public abstract TextSelection GetTextSelection(bool store);
        public abstract bool Initialize(object obj, object metaData);
        public abstract Factory GetFactory();
        public abstract void Save(string fileName, object metaData);
        public abstract void SaveToMemory(out byte[] documentData, out byte[] metaData);
        public abstract void LoadFromMemory(ref byte[] documentData, ref byte[] metaData);
        public abstract void StoreSelection();
        public abstract bool RestoreSelection();
        public abstract bool HasSelectionChanged();
        public abstract void ClearSelection(Direction dir);
        public abstract void GetCursorSurroundings(int maxWordsBefore, int maxWordsAfter, ref string text, ref int cursorPositionInText);
        public abstract void GetAreaSurroundings(int id, int maxWordsBefore, int maxWordsAfter, ref string text, ref int cursorPositionInText);
        public abstract IArea GetCurrentArea(ref CursorPosition cursorPosition);
        public abstract CursorPosition GetRelativeCursorPos(int areaId);
        public abstract bool IsSelection();
        public abstract bool FindText(string text, Direction direction);
        public abstract string GetTextBetweenAreas(int fromId, int toId);
        public abstract void GetSurroundings(int leftPos, int rightPos,
            int maxWordsBefore, int maxWordsAfter,
            out SmIaTI.SSurroundingData[] leftData, out SmIaTI.SSurroundingData[] rightData);
        public abstract ISplitInfo SplitArea(int areaId, int pos, bool includeSplitPosition);
        public abstract ISplitInfo SplitArea(object pos, out IDeletionInfo deletionInfo);
    }

    /// <summary>
    /// A selection that can be stored and put back
    /// </summary>
    public abstract class TextSelection
    {
        public abstract void Store();
        public abstract void Restore();
        public abstract bool HasSelectionChanged();
    }
}
