/*
 * Wraps one Win32 edit control, addressed by the window handle given to Initialize, and turns the
 * document operations into SendMessage calls for text length, full text, whole-text replace,
 * selection get and set, and selection replace. Search, surrounding-text lookup and selected-text
 * reads are built on top by fetching the full text and the selection and then working on the
 * string in memory. One selection can be saved in storedSelection and put back later.
 * GetCursorSurroundings uses that same slot internally, so it overwrites any value a caller
 * stored. Areas are kept minimal: multiple areas are reported as unsupported, splits return null,
 * and areas come from SimpleFactory.
 */
using System;
using System.Text;	// for StringBuilder
using System.Runtime.InteropServices; // for SendMessage
using SpeechMagic.InterActive.Internal;
using SpeechMagic.InterActive.Editor.TextInterface;
using SmIaTI = SpeechMagic.Interop.SmIaInternalTI;
using System.Collections;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    /// <summary>
    /// Auxiliary structure that holds the selection brackets
    /// </summary>
    public struct Selection
    {
        /// <summary>
        /// The beginning index
        /// </summary>
        public int Start;
        /// <summary>
        /// The end index
        /// </summary>
        public int End;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public Selection(int start, int end)
        {
            // Both ends are kept as given, so Start may be larger than End.
            Start = start;
            End = end;
        }

        /// <summary>
        /// The selection's length.
        /// </summary>
        public int Length
        {
            // Math.Abs keeps the length non-negative for a reversed pair: (5, 2) gives 3.
            get { return Math.Abs(End - Start); }
        }
    }

    /// <summary>
    /// Provides methodes and fields for the simple document class
    /// </summary>
    public class SimpleDocument : TextDocument
    {
        #region External definitions
        /// <summary>
        /// These are Win32 window and edit-control message identifiers, passed as the msg argument
        /// of SendMessage.
        /// </summary>
        public const int WM_USER = 0x400;
        public const int EM_GETSEL = 0xB0;
        public const int WM_GETTEXTLENGTH = 0x0E;
        public const int EM_SETSEL = 0xB1;
        public const int WM_SETTEXT = 0x0C;
        public const int WM_GETTEXT = 0x0D;
        public const int EM_GETSELTEXT = WM_USER + 0x3e;
        public const int EM_REPLACESEL = 0xC2;

        /// <summary>
        /// The overloads share one user32 entry point and differ only in how wParam and lParam are
        /// marshalled. This one passes both by reference, so EM_GETSEL can write the selection
        /// bounds into them.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int msg, ref int wParam, ref int lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int msg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int msg, int wParam, ref IntPtr lParam);
        /// <summary>
        /// The StringBuilder is marshalled as a character buffer: WM_GETTEXT fills it, while
        /// WM_SETTEXT and EM_REPLACESEL read from it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int msg, int wParam, StringBuilder lParam);
        #endregion

        #region Protected fields
        /// <summary>
        /// Zero until Initialize stores the control's handle; every message before that goes to a
        /// zero handle.
        /// </summary>
        private IntPtr hWnd = IntPtr.Zero;
        /// <summary>
        /// Created on the first GetFactory call and reused afterwards.
        /// </summary>
        private SimpleFactory factory;
        /// <summary>
        /// The single saved slot for StoreSelection and RestoreSelection; before any store it holds
        /// the struct default (0, 0).
        /// </summary>
        private Selection storedSelection;
        #endregion

        #region Overrides
        protected override int SelectionStart
        {
            get { return GetSelection().Start; }
            // The setter reads the current end first and keeps it, so changing only the start
            // costs two messages: one to read and one to set.
            set { SetSelection(value, this.SelectionEnd); }
        }

        protected override int SelectionEnd
        {
            get { return GetSelection().End; }
            set { SetSelection(this.SelectionStart, value); }
        }

        /// <summary>
        /// Constructor - initializes the document formatting
        /// </summary>
        public SimpleDocument()
        {
            // Paragraph breaks are written as CR LF, the line break a plain edit control uses.
            this.formatStringTable[(int)TextDocumentBase.FormatType.PARAGRAPH] = "\r\n";
            this.formatStringTable[(int)TextDocumentBase.FormatType.DOUBLE_CR] = "\r\n\r\n";
        }

        /// <summary>
        /// Indicates whether this document supports multiple areas or not
        /// </summary>
        public override bool MultipleAreasSupported
        {
            // The whole control is treated as one area, so more than one is never offered.
            get { return false; }
        }

        /// <summary>
        /// Creates an area from the document's selection. If not overriden returns <code>null</code>
        /// </summary>
        public override IHybridArea InternalCreateAreaFromSelection(out ISplitInfo splitInfoLeft, out ISplitInfo splitInfoRight)
        {
            splitInfoLeft = null;
            splitInfoRight = null;
            return null;
        }

        /// <summary>
        /// Retreives the selection from the document
        /// </summary>
        /// <returns>Combination of start and end indices</returns>
        internal Selection GetSelection()
        {
            // These -1 values are what the returned Selection carries if the message writes
            // nothing back.
            int startSel = -1;
            int endSel = -1;
            // EM_GETSEL writes the start and end offsets through the two pointers that the ref
            // overload supplies.
            SendMessage(hWnd, EM_GETSEL, ref startSel, ref endSel);
            return new Selection(startSel, endSel);
        }

        /// <summary>
        /// Retrieves the current selection
        /// </summary>
        /// <returns>A TextSelection class instance</returns>
        public override TextSelection GetTextSelection(bool store)
        {
            // With store false, the returned object keeps the default start and end of 0 until
            // Store is called.
            InternalSimpleSelection selection = new InternalSimpleSelection(this);
            if (store)
                selection.Store();
            return selection;
        }

        /// <summary>
        /// Sets the selection of the document
        /// </summary>
        /// <remarks>startSel and endSel  should fulfill 0 <= startSel <= endSel</remarks>
        /// <param name="startSel">Start index</param>
        /// <param name="endSel">End index</param>
        internal void SetSelection(int startSel, int endSel)
        {
            // The indices go to the control unchanged; this method does no ordering or clamping.
            SendMessage(hWnd, EM_SETSEL, startSel, endSel);
        }

        /// <summary>
        /// Retreives document's total amount of text.
        /// </summary>
        /// <returns>The length of document's text</returns>
        internal int GetTextLength()
        {
            // The returned count excludes the terminating null character.
            return SendMessage(hWnd, WM_GETTEXTLENGTH, 0, 0);
        }

        /// <summary>
        /// Retreives document's text.
        /// </summary>
        /// <returns>The document's entire text</returns>
        internal string GetText()
        {
            // One extra slot is needed for the terminating null: for "abc" the buffer is 4, and
            // with only 3 the control would copy just "ab".
            int textLength = SendMessage(hWnd, WM_GETTEXTLENGTH, 0, 0) + 1;
            StringBuilder sb = new StringBuilder(textLength);
            SendMessage(hWnd, WM_GETTEXT, textLength, sb);
            return sb.ToString();
        }

        /// <summary>
        /// Retreives document's selected text.
        /// </summary>
        /// <returns>The document's selected text</returns>
        internal string GetSelectedText()
        {
            Selection selection = GetSelection();
            string text = GetText();
            // The substring runs from Start for End - Start characters; for "abcdef" with
            // selection (2, 5) it returns "cde".
            return text.Substring(selection.Start, selection.End - selection.Start);
        }

        /// <summary>
        /// Inserts the text to the document, replacing the complete document text.
        /// </summary>
        /// <param name="text">Text to insert</param>
        internal void SetText(string text)
        {
            StringBuilder sb = new StringBuilder(text);
            // The whole control content is replaced, whatever the selection; a null text throws at
            // text.Length.
            SendMessage(hWnd, WM_SETTEXT, text.Length, sb);
        }

        internal void ReplaceSelection(string text)
        {
            StringBuilder sb = new StringBuilder(text);
            // A wParam of 0 marks the replacement as not undoable; with an empty selection the
            // text is inserted at the caret.
            SendMessage(hWnd, EM_REPLACESEL, 0, sb);
        }

        /// <summary>
        /// Opens an external document with all text areas found
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="metaData"></param>
        /// <remarks>The metaData for the constructor are the window handle of the RichEdit.
        /// For example,</br></br>
        /// [SimpleDocument] <code>SimpleDocument.Initialize(textAreaEdit.Handle)</code> or<br/>
        /// [Richedit] <code>Document.Initialize((int)this.richedit.Handle)</code>
        /// </remarks>
        /// <returns>True if initialization succeeded, false otherwise</returns>
        public override bool Initialize(object obj, object metaData)
        {
            // An IntPtr handle is taken as is and an int is widened to IntPtr. Any other type is
            // logged and yields false, leaving hWnd unchanged. A null obj throws at GetType, and
            // metaData is never read.
            if (obj.GetType() == hWnd.GetType())
                hWnd = (IntPtr)obj;
            else if (obj.GetType() == typeof(int))
                hWnd = new IntPtr((int)obj);
            else
            {
                SimpleDocumentLog.Trace("SimpleDocument", "Initialize", "Initialize failed: unknown object type passed to method", SmIaErrorLevel.FatalError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a factory object
        /// </summary>
        /// <returns></returns>
        public override Factory GetFactory()
        {
            // Every call on the same document returns the same factory instance.
            if (factory == null)
                factory = new SimpleFactory();
            return factory;
        }

        /// <summary>
        /// Saves the document to a file.
        /// </summary>
        /// <param name="fileName">the full path of the file </param>
        public override void Save(string fileName, object metaData)
        {
            // Persisting to a file, like saving to or loading from memory, is not supported and
            // always throws.
            throw new NotImplementedException("This feature is not supported");
        }

        /// <summary>
        /// Stores the document's data in-memory
        /// </summary>
        /// <param name="documentData">the document data</param>
        /// <param name="metaData">additional information describing the document data</param>
        public override void SaveToMemory(out byte[] documentData, out byte[] metaData)
        {
            throw new NotImplementedException("This feature is not supported");
        }

        /// <summary>
        /// Restores document's data from a memory buffer
        /// </summary>
        /// <param name="documentData">the document data</param>
        /// <param name="metaData">additional information describing the document data</param>
        public override void LoadFromMemory(ref byte[] documentData, ref byte[] metaData)
        {
            throw new NotImplementedException("This feature is not supported");
        }

        /// <summary>
        /// Stores the current selection. Only one selection may be stored at one time.
        /// </summary>
        public override void StoreSelection()
        {
            TextDocumentLog.MethodTrace("SimpleDocument", "StoreSelection", new object[] { });
            // Each call overwrites the previous stored selection; only one is kept.
            storedSelection = GetSelection();
        }

        /// <summary>
        /// Restores a previously stored selection
        /// </summary>
        /// <returns></returns>
        public override bool RestoreSelection()
        {
            TextDocumentLog.MethodTrace("SimpleDocument", "RestoreSelection", new object[] { });
            // This always reports success; without a prior StoreSelection it sets the caret to
            // position 0.
            SetSelection(storedSelection.Start, storedSelection.End);
            return true;
        }

        /// <summary>
        /// Indicates whether the selection has changed since StoreSelection() has been called. 
        /// If StoreSelection() hasn't been called before, result is implementation dependent.
        /// </summary>
        /// <returns>True the selection has changed, false otherwise</returns>
        public override bool HasSelectionChanged()
        {
            TextDocumentLog.MethodTrace("SimpleDocument", "HasSelectionChanged", new object[] { });
            Selection sel = GetSelection();
            // The selection counts as changed if either end differs, so moving the caret without
            // selecting anything also counts.
            if (sel.Start != storedSelection.Start || sel.End != storedSelection.End)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Remove the selection before or after the selected text
        /// </summary>
        /// <param name="dir">the direction (up or down)</param>
        public override void ClearSelection(Direction dir)
        {
            TextDocumentLog.MethodTrace("SimpleDocument", "ClearSelection", new object[] { });
            Selection sel = GetSelection();
            // UP collapses the selection to its start and any other direction collapses it to its
            // end; (3, 8) becomes (3, 3) or (8, 8).
            if (dir == Direction.UP)
                SetSelection(sel.Start, sel.Start);
            else
                SetSelection(sel.End, sel.End);
        }

        /// <summary>
        /// Get all text from document start until the cursor and from the cursor until document end 
        /// </summary>
        /// <param name="maxWordsBefore"></param>
        /// <param name="maxWordsAfter"></param>
        /// <param name="text"></param>
        /// <param name="cursorPositionInText"></param>
        public override void GetCursorSurroundings(int maxWordsBefore, int maxWordsAfter, ref string text, ref int cursorPositionInText)
        {
            TextDocumentLog.MethodTrace("SimpleDocument", "GetCursorSurroundings", new object[] { });
            // Both word limits are ignored and all text before and after the selection is
            // returned. The user's selection is saved here because the temporary selections below
            // move it, and this overwrites any selection a caller stored.
            StoreSelection();
            Selection selection = GetSelection();
            // The text before the selection start is read by selecting it and then reading the
            // selection.
            SetSelection(0, selection.Start);
            text = GetSelectedText();
            // The cursor offset equals the length of the leading text, so it points at the join
            // between the two halves.
            cursorPositionInText = text.Length;
            SetSelection(selection.End, GetTextLength());
            // The selected text itself is left out: for "abcdef" with selection (2, 4), text
            // becomes "abef" and the cursor offset is 2.
            text = text + GetSelectedText();
            RestoreSelection();
        }

        /// <summary>
        /// This method does nothing.
        /// </summary>
        public override void GetAreaSurroundings(int id, int maxWordsBefore, int maxWordsAfter, ref string text, ref int cursorPositionInText)
        {
            TextDocumentLog.MethodTrace("SimpleDocument", "GetAreaSurroundings", new object[] { });
            // Both outputs are fixed, whatever the id.
            text = "";
            cursorPositionInText = 0;
        }

        /// <summary>
        /// Returns the last area of the document. The cursor is always reported to be
        /// inside that area.
        /// </summary>
        /// <param name="cursorPosition">Receives the relative cursor position</param>
        /// <returns>The current area or null if there is none</returns>
        public override IArea GetCurrentArea(ref CursorPosition cursorPosition)
        {
            // The loop keeps the last area it meets, so an empty collection yields null; the
            // cursor is reported inside the area in every case.
            IEnumerator enumerator = this.areaCollection.GetEnumerator();
            cursorPosition = CursorPosition.CURSOR_INSIDE_AREA;

            IArea lastArea = null;
            while (enumerator.MoveNext())
            {
                lastArea = (IArea)enumerator.Current;
            }

            TextDocumentLog.MethodTrace("SimpleDocument", "GetCurrentArea", new object[] { lastArea != null ? lastArea.Id.ToString() : "no area" });
            return lastArea;
        }

        /// <summary>
        /// Get cursor position relative to a given area.
        /// </summary>
        /// <param name="areaId"></param>
        /// <returns></returns>
        public override CursorPosition GetRelativeCursorPos(int areaId)
        {
            // Every area id gets the same answer, because the single area covers the whole
            // control.
            return CursorPosition.CURSOR_INSIDE_AREA;
        }

        /// <summary>
        /// Returns true if there is a selection inside the document right now or false if not
        /// </summary>
        public override bool IsSelection()
        {
            Selection sel = GetSelection();
            // A caret, where start equals end, does not count as a selection.
            return sel.Start != sel.End;
        }

        /// <summary>
        /// Finds a given text and selects it if found. The search direction can be specified.
        /// </summary>
        /// <param name="text">The string to be found</param>
        /// <param name="direction">The search direction</param>
        public override bool FindText(string text, Direction direction)
        {
            Selection sel = GetSelection();
            string docText = GetText();
            int pos = -1;

            // UP finds the nearest match lying wholly before the selection start, so a repeated
            // search steps backward. The string overload of LastIndexOf compares using the current
            // culture.
            if (direction == Direction.UP)
                pos = docText.Substring(0, Math.Min(docText.Length, sel.Start)).LastIndexOf(text);
            else
            {
                // DOWN searches from the selection end onward, and it is skipped when the
                // selection already ends at or past the last character.
                if (sel.End < docText.Length)
                    pos = docText.IndexOf(text, sel.End);
            }

            if (pos < 0)
                return false;

            // The match becomes the new selection, so a repeated DOWN search continues after it.
            SetSelection(pos, pos + text.Length);
            return true;
        }

        /// <summary>
        /// Not supported by simple documents; always returns an empty string.
        /// </summary>
        /// <param name="fromId">The first area Id</param>
        /// <param name="toId">The second area Id</param>
        public override string GetTextBetweenAreas(int fromId, int toId)
        {
            return "";
        }

        /// <summary>
        /// Returns the surrounding areas given left and right position.
        /// </summary>
        public override void GetSurroundings(int leftPos, int rightPos,
            int maxWordsBefore, int maxWordsAfter,
            out SmIaTI.SSurroundingData[] leftData, out SmIaTI.SSurroundingData[] rightData)
        {
            // Only leftData is filled, covering the whole text from 0 to its length; rightData
            // stays null, and the positions and word limits are not used.
            leftData = rightData = null;
            leftData = BuildSurroundingAreaStruct(0, GetText().Length);
        }

        /// <summary>
        /// Splitting areas is not supported by simple documents; always returns null.
        /// </summary>
        /// <param name="areaId">The Id of the area to split.</param>
        /// <param name="pos">The split position</param>
        /// <param name="includeSplitPosition">True if the area to split 
        /// should be added after pos</param>
        /// <returns>Always null</returns>
        public override ISplitInfo SplitArea(int areaId, int pos, bool includeSplitPosition)
        {
            // Splitting is never performed; callers always receive null.
            return null;
        }

        /// <summary>
        /// Splitting areas is not supported by simple documents; always returns null.
        /// </summary>
        /// <param name="pos">Specification of the text to delete</param>
        /// <param name="deletionInfo">Always null</param>
        /// <returns>Always null</returns>
        public override ISplitInfo SplitArea(object pos, out IDeletionInfo deletionInfo)
        {
            deletionInfo = null;
            return null;
        }

        protected override string GetRawText(int startPos, int endPos)
        {
            return GetText().Substring(startPos, endPos - startPos);
        }
        #endregion
    }

    /// <summary>
    /// Holds a selection saved per object, independent of the document's single storedSelection
    /// slot, so several can be kept at once.
    /// </summary>
    public sealed class InternalSimpleSelection : TextSelection
    {
        int start;
        int end;
        SimpleDocument m_doc;

        public InternalSimpleSelection()
        {
            // A start of -1 marks "not stored", which HasSelectionChanged checks for.
            start = end = -1;
            m_doc = null;
        }

        public InternalSimpleSelection(SimpleDocument doc)
        {
            m_doc = doc;
        }

        public override void Store()
        {
            // The scoped log object is disposed when the block ends, including when the block
            // throws.
            using (new SimpleDocumentLog("InternalSimpleSelection", "Store"))
            {
                Selection selection = m_doc.GetSelection();
                start = selection.Start;
                end = selection.End;
            }
        }
        public override void Restore()
        {
            using (new SimpleDocumentLog("InternalSimpleSelection", "Restore"))
            {
                // The saved offsets are sent back unchanged; nothing checks that they still fit
                // the current text.
                m_doc.SetSelection(start, end);
            }
        }
        public override bool HasSelectionChanged()
        {
            using (new SimpleDocumentLog("InternalSimpleSelection", "HasSelectionChanged"))
            {
                // A negative start means Store never ran on an object made by the parameterless
                // constructor.
                if (start < 0)
                    throw new IaException("HasSelectionChanged has been called without first calling Store");

                Selection selection = m_doc.GetSelection();
                // Any difference in either end, even a caret move, counts as a change.
                return selection.Start != start || selection.End != end;
            }
        }
    }
}
