/*
 * Keeps the areas of a simple document and hands out filtered views of them. GetSlave builds a new
 * collection that is given this collection's areaList and areaTable and differs only in its
 * FilterOptions. The enumerator comes straight from areaList and does not consult FilterOptions.
 * Add empties both containers before handing the area to the base class.
 */
using System;
using System.Collections;

using SpeechMagic.InterActive.Editor.TextInterface;
using SpeechMagic.InterActive.Internal;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    /// <summary>
    /// Userdefined collection of all areas in a document. Provides a mean to iterate over a
    /// set of areas. The order of the areas is defined by the slave.
    /// </summary>
    public sealed class SimpleAreaCollection : AreaCollection
    {
        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public SimpleAreaCollection() : base()
        {
            TextDocumentLog.MethodTrace("SimpleAreaCollection", "SimpleAreaCollection", new object[] { });
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Gets a snapshot of all areas of a document. You can iterate over the collection, delete 
        /// areas during that time. Add areas is not allowed!
        /// </summary>
        /// <param name="options">The filter options for the areas</param>
        /// <returns>List of all areas</returns>
        public override AreaCollection GetSlave(AreaCollection.AreaFilterOptions options)
        {
            TextDocumentLog.MethodTrace("SimpleAreaCollection", "GetSlave", new object[] { String.Format("types:{0},selection:{1}, sorted:{2}, expand: {3},exclEnclosing:{4}",
                    options.AreaTypes.ToString("G"), options.RestrictToSelection, options.Sorted, options.ExpandDirection.ToString("G"), options.ExcludeEnclosingAreas) });
            SimpleAreaCollection newColl = new SimpleAreaCollection();
            // The view receives the same areaList and areaTable fields rather than a filtered
            // selection of areas.
            newColl.areaList = this.areaList;
            newColl.areaTable = this.areaTable;
            // The filter options are recorded on the view; nothing in this method applies them to
            // the list.
            newColl.FilterOptions = options;
            return newColl;
        }

        /// <summary>
        /// Provides an IEnumerator to enable iterating through area collections. This is rather 
        /// slow but will do. You can also use array calls to access all areas within this 
        /// collection.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            TextDocumentLog.MethodTrace("SimpleAreaCollection", "GetEnumerator", new object[] { });
            // Iteration walks areaList in its stored order, whatever filter options the collection
            // carries.
            return this.areaList.GetEnumerator();
        }

        /// <summary>
        /// Adds an existing area to this collection. This can be useful if you have registered an 
        /// area on your own and want to access it using area objects. This always causes a rebuild 
        /// of all arrays, possibly making it slow!
        /// </summary>
        /// <param name="area"></param>
        public override void Add(Area area)
        {
            TextDocumentLog.MethodTrace("SimpleAreaCollection", "Add", new object[] { area.Id.ToString() });
            // Both the table and the list are emptied first, so the entries held before this call
            // are dropped and base.Add works on the cleared containers.
            this.areaTable.Clear();
            this.areaList.Clear();
            base.Add(area);
        }
        #endregion
    }
}
