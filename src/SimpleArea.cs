/*
 * Serves as the base for areas that cover the whole text of one edit control: the area starts at 0
 * and ends at the control's current text length. Every cursor, selection and delete call goes
 * straight to the owning SimpleDocument, so Initialize must attach that document before any other
 * member is used. Hiding is imitated rather than rendered: the text is moved into storedText and
 * the control is cleared, and showing writes it back.
 */
using System;

using SpeechMagic.InterActive.Internal;
using SpeechMagic.InterActive.Editor.TextInterface;
using TextInterface = SpeechMagic.InterActive.Editor.TextInterface;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    /// <summary>
    /// Provides basic methodes and fields for simple areas
    /// </summary>
    public abstract class SimpleArea : Area
    {
        #region Protected fields
        /// <summary>
        /// Set only by Initialize; until then it is null, and every member that reads it throws
        /// NullReferenceException.
        /// </summary>
        protected SimpleDocument document;
        /// <summary>
        /// Holds the control's text while the area is hidden by Show(false), and is reset to empty
        /// once Show(true) puts it back.
        /// </summary>
        protected string storedText = "";
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        protected SimpleArea()
        {
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Gets the start position of the areas' text within the whole document.
        /// Setting the start position is not supported.
        /// </summary>
        public override int StartPosition
        {
            get { return 0; }
            set { throw new NotImplementedException("This feature is not supported"); }
        }

        /// <summary>
        /// Gets the end position of the areas' text within the whole document.
        /// Setting the end position is not supported.
        /// </summary>
        public override int EndPosition
        {
            // The area spans the whole control, so its end is the total character count; a control
            // holding "abc" gives 3.
            get { return document.GetTextLength(); }
            set { throw new NotImplementedException("This feature is not supported"); }
        }

        /// <summary>
        /// Initializes the area with its document and id.
        /// </summary>
        /// <param name="doc">The document the area belongs to</param>
        /// <param name="id">The area id</param>
        /// <param name="info">Additional area information</param>
        public override void Initialize(TextDocument doc, int id, object info)
        {
            TextDocumentLog.MethodTrace("SimpleArea", "Initialize", new object[] { String.Format("{0},{1},{2}", doc, id, info) });
            // The cast throws InvalidCastException if the document is not a SimpleDocument.
            document = (SimpleDocument)doc;
            areaId = id;
        }

        /// <summary>
        /// Deletes the contents of an area
        /// </summary>
        public override void Delete(bool bDeleteText)
        {
            TextDocumentLog.MethodTrace("SimpleArea", "Delete", new object[] { "" });
            // With bDeleteText false the call only traces and leaves the control untouched.
            if (bDeleteText)
            {
                Select();
                document.SetText("");
            }
        }

        /// <summary>
        /// Selects an area to enable the user to edit field atributes. Ideally one should be able to
        /// directly edit the area but some things need to be setup differently to make that happen.
        /// </summary>
        public override void Select()
        {
            TextDocumentLog.MethodTrace("SimpleArea", "Select", new object[] { "" });
            // A selection from 0 to the text length covers every character of the control.
            document.SetSelection(0, document.GetTextLength());
        }

        /// <summary>
        /// Sets cursor to the beginning of the area. 
        /// </summary>
        public override void SetCursorToStart()
        {
            TextDocumentLog.MethodTrace("SimpleArea", "SetCursorToStart", new object[] { "" });
            document.SetSelection(0, 0);
        }

        /// <summary>
        /// Sets cursor to the end of the area. 
        /// </summary>
        public override void SetCursorToEnd()
        {
            TextDocumentLog.MethodTrace("SimpleArea", "SetCursorToEnd", new object[] { "" });
            int pos = document.GetTextLength();
            // Equal start and end collapse the selection to a caret; with "abc" the caret lands at
            // 3, after the last character.
            document.SetSelection(pos, pos);
        }

        /// <summary>
        /// Makes the area (in)visible
        /// </summary>
        public override void Show(bool showArea)
        {
            TextDocumentLog.MethodTrace("SimpleArea", "Show", new object[] { "" });
            // because of our simple nature we neither need to inform the windows message
            // nor to redisplay the window. We just fake the (in)visibility by rather cheap
            // methods. :-)
            if (showArea && storedText.Length > 0)
            {
                // Text is restored only when something was stored, so Show(true) with nothing
                // stored leaves the control's current text alone.
                document.SetText(storedText);
                // Clearing the store keeps a second Show(true) from overwriting edits made after
                // the first.
                storedText = "";
            }
            else if (!showArea)
            {
                // The text must be captured before Delete clears the control; in the other order
                // the stored copy would be empty.
                storedText = document.GetText();
                Delete(true);
            }
        }
        #endregion
    }
}
