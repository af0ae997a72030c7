/*
 * Implements the dictation area that the speech engine reads and writes. Each text, selection and
 * length member forwards directly to the owning SimpleDocument, so the area always mirrors the
 * whole edit control and all positions are character offsets into that control. No split
 * information is ever produced. Instances are created by SimpleFactory, which calls Initialize
 * before returning them.
 */
using System;
using SpeechMagic.InterActive.Internal;
using SpeechMagic.InterActive.Editor.TextInterface;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    /// <summary>
    /// Provides methodes and fields for data area (as opposed to command areas)
    /// </summary>
    public class SimpleDictationArea : SimpleArea, IDictationArea
    {
        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        // create simpledictationarea objects using Factory!!!
        // create new areas only using factory!!!
        internal SimpleDictationArea()
            : base()
        {
            TextDocumentLog.MethodTrace("SimpleDictationArea", "SimpleDictationArea", new object[] { "" });
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets the text of the area and its splitinfo from the document.
        /// </summary>
        /// <param name="splitInfo">The created splitInfo object</param>
        public string GetText(out ISplitInfo splitInfo)
        {
            TextDocumentLog.MethodTrace("SimpleDictationArea", "GetText", new object[] { });
            // The area is the whole control and is never split, so there is no split information
            // to report.
            splitInfo = null;
            return document.GetText();
        }

        /// <summary>
        /// Replaces the area content with the given text
        /// </summary>
        /// <param name="text">The new text</param>
        public void SetText(string text)
        {
            TextDocumentLog.MethodTrace("SimpleDictationArea", "SetText", new object[] { text });
            // This replaces the entire control text, which is also the entire area.
            document.SetText(text);
        }

        /// <summary>
        /// Replaces the marked document text with the given text.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fromPos"></param>
        /// <param name="toPos"></param>
        public void SetTextFromTo(string text, int fromPos, int toPos)
        {
            TextDocumentLog.MethodTrace("SimpleDictationArea", "SetTextFromTo", new object[] { String.Format("{0},{1},{2}", text, fromPos, toPos) });
            // The selection must be set first because ReplaceSelection acts on whatever is
            // selected; for "hello world", SetTextFromTo("there", 6, 11) selects "world" and
            // yields "hello there".
            this.SelectFromTo(fromPos, toPos);
            document.ReplaceSelection(text);
        }

        /// <summary>
        /// Replaces the selected text within the area with the given text. If nothing is selected,
        /// the text will be inserted at the current cursor position.
        /// </summary>
        /// <param name="text">The new text</param>
        public void ReplaceSelection(string text)
        {
            TextDocumentLog.MethodTrace("SimpleDictationArea", "ReplaceSelection", new object[] { text });
            // With an empty selection the text is inserted at the caret and nothing is removed.
            document.ReplaceSelection(text);
        }

        /// <summary>
        /// Sets the area's selection to the given positions.
        /// </summary>
        /// <param name="fromPos">The beginning of selection</param>
        /// <param name="toPos">The end of selection</param>
        public void SelectFromTo(int fromPos, int toPos)
        {
            TextDocumentLog.MethodTrace("SimpleDictationArea", "SelectFromTo", new object[] { });
            // Positions are passed to the control unchanged, with no range check here.
            document.SetSelection(fromPos, toPos);
        }

        /// <summary>
        /// Retreives the start position of the current selection
        /// </summary>
        public int SelectionStart
        {
            get
            {
                // Each read sends a fresh message to the control, so the value reflects the user's
                // latest changes.
                return document.GetSelection().Start;
            }
        }

        /// <summary>
        /// Retreives the end position of the current selection
        /// </summary>
        public int SelectionEnd
        {
            get
            {
                return document.GetSelection().End;
            }
        }

        /// <summary>
        /// The area's length.
        /// </summary>
        public int Length
        {
            // This is the same value as EndPosition, because the area starts at 0.
            get { return document.GetTextLength(); }
        }

        /// <summary>
        /// Returns the type of this area
        /// </summary>
        public override AreaType Type
        {
            // Dictation is the only type this area reports, matching the only type SimpleFactory
            // creates.
            get { return AreaType.Dictation; }
        }
        #endregion
    }
}
