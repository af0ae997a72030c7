/*
 * Part of the editor framework: the collection of a document's areas. It keeps each area in a list
 * and in a table under its id; a slave is a view of the collection with its own filter options.
 */
using System.Collections;

namespace SpeechMagic.InterActive.Editor.TextInterface
{
    /// <summary>
    /// Provides the containers of a document's areas
    /// </summary>
    public abstract class AreaCollection : IEnumerable
    {
        /// <summary>
        /// Which areas a slave collection offers, and in what order
        /// </summary>
        public struct AreaFilterOptions
        {
            public AreaType AreaTypes;
            public bool RestrictToSelection;
            public bool Sorted;
            public Direction ExpandDirection;
            public bool ExcludeEnclosingAreas;
        }

        #region Protected fields
        /// <summary>
        /// The areas in the order they were added
        /// </summary>
        protected ArrayList areaList = new ArrayList();
        /// <summary>
        /// The areas under their ids
        /// </summary>
        protected Hashtable areaTable = new Hashtable();
        #endregion

        /// <summary>
        /// The filter options of this collection
        /// </summary>
        public AreaFilterOptions FilterOptions { get; protected set; }

        /// <summary>
        /// The document the collection belongs to
        /// </summary>
        public TextDocument Document { get; private set; }

        /// <summary>
        /// Binds the collection to its document.
        /// </summary>
        public void Initialize(TextDocument doc)
        {
            Document = doc;
        }

        /// <summary>
        /// Adds an area to the list and to the table under its id.
        /// </summary>
        public virtual void Add(Area area)
        {
            areaTable[area.Id] = area;
            areaList.Add(area);
        }

        public abstract AreaCollection GetSlave(AreaFilterOptions options);
        public abstract IEnumerator GetEnumerator();
    }
}
