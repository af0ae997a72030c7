/*
 * Part of the editor framework: the areas of a document. Area holds the id that Initialize gives
 * and declares what a concrete area does; the interfaces name what the speech engine sees of it.
 */
namespace SpeechMagic.InterActive.Editor.TextInterface
{
    /// <summary>
    /// The kind of an area: dictated text, or a command area
    /// </summary>
    public enum AreaType
    {
        Dictation,
        Command
    }

    /// <summary>
    /// An area, known by its id
    /// </summary>
    public interface IArea
    {
        int Id { get; }
    }

    /// <summary>
    /// An area that dictated text is read from and written to
    /// </summary>
    public interface IDictationArea : IArea
    {
        string GetText(out ISplitInfo splitInfo);
        void SetText(string text);
        void SetTextFromTo(string text, int fromPos, int toPos);
        void ReplaceSelection(string text);
        void SelectFromTo(int fromPos, int toPos);
        int SelectionStart { get; }
        int SelectionEnd { get; }
        int Length { get; }
    }

    public interface IHybridArea
    {
    }

    public interface ISplitInfo
    {
    }

    public interface IDeletionInfo
    {
    }

    /// <summary>
    /// Provides the id of an area and declares its operations
    /// </summary>
    public abstract class Area : IArea
    {
        #region Protected fields
        /// <summary>
        /// Set by Initialize
        /// </summary>
        protected int areaId;
        #endregion

        /// <summary>
        /// The area id
        /// </summary>
        public int Id
        {
            get { return areaId; }
        }

        public abstract int StartPosition { get; set; }
        public abstract int EndPosition { get; set; }
        public abstract AreaType Type { get; }

        public abstract void Initialize(TextDocument doc, int id, object info);
        public abstract void Delete(bool bDeleteText);
        public abstract void Select();
        public abstract void SetCursorToStart();
        public abstract void SetCursorToEnd();
        public abstract void Show(bool showArea);
    }
}
