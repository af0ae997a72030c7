/*
 * Part of the editor framework: the factory through which a document makes its areas, area
 * collections and visualisation guards, and the guard that recolours text.
 */
using System;

namespace SpeechMagic.InterActive.Editor.TextInterface
{
    /// <summary>
    /// Makes the objects of one kind of document
    /// </summary>
    [
    Serializable
    ]
    public abstract class Factory
    {
        public abstract Area NewArea(int id, AreaType type, TextDocument doc, object info);
        public abstract AreaCollection NewAreaCollection(TextDocument doc);
        public abstract VisualisationGuard NewVisualisationGuard(TextDocument doc);
    }

    /// <summary>
    /// Recolours text within the areas of a document
    /// </summary>
    public abstract class VisualisationGuard
    {
        /// <summary>
        /// The colour of highlighted autotext, as 0xRRGGBB
        /// </summary>
        public int AutotextHighlightColor { get; set; }

        /// <summary>
        /// The document the guard belongs to
        /// </summary>
        public TextDocument Document { get; private set; }

        /// <summary>
        /// Binds the guard to its document.
        /// </summary>
        public void Initialize(TextDocument doc)
        {
            Document = doc;
        }

        public abstract void Check();
    }
}
