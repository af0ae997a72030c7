/*
 * Creates the objects a SimpleDocument needs: dictation areas, area collections and visualisation
 * guards. Each is bound to the given document before it is returned, and each call runs inside a
 * scoped log entry. SimpleDocument.GetFactory hands out a single instance of this class per
 * document.
 */
using System;
using SpeechMagic.InterActive.Internal;
using SpeechMagic.InterActive.Editor.TextInterface;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    /// <summary>
    /// Provides methodes and fields for the simple factory class
    /// </summary>
    [
    Serializable
    ]
    public sealed class SimpleFactory : Factory
    {
        /// <summary>
        /// Generates new areas	
        /// </summary>
        /// <param name="id">The id of the new area</param>
        /// <param name="type">The area type; only dictation areas are supported</param>
        /// <param name="doc">The document the area belongs to</param>
        /// <param name="info">Additional area information</param>
        /// <returns>Newly created area</returns>
        public override Area NewArea(int id, AreaType type, TextDocument doc, object info)
        {
            using (new SimpleDocumentLog("SimpleFactory", "NewArea", id, type.ToString("G")))
            {
                SimpleArea newArea;

                // Only dictation areas exist here; any other type throws IaException naming the
                // type, before any area is created.
                if (type == AreaType.Dictation)
                    newArea = new SimpleDictationArea();
                else
                    throw new IaException("AreaType " + type.ToString() + " not supported by " + GetType().ToString());

                // The cast throws InvalidCastException if the document is not a SimpleDocument.
                newArea.Initialize((SimpleDocument)doc, id, info);
                return newArea;
            }
        }

        public override AreaCollection NewAreaCollection(TextDocument doc)
        {
            using (new SimpleDocumentLog("SimpleAreaFactory", "NewAreaCollection", doc))
            {
                SimpleAreaCollection newColl = new SimpleAreaCollection();
                // The collection is bound to the document before it is returned.
                newColl.Initialize((SimpleDocument)doc);
                return newColl;
            }
        }

        public override VisualisationGuard NewVisualisationGuard(TextDocument doc)
        {
           using (new SimpleDocumentLog("SimpleAreaFactory", "NewVisualisationGuard", doc))
            {
                SimpleVisualisationGuard newGuard = new SimpleVisualisationGuard();
                // The guard is bound to the document before it is returned.
                newGuard.Initialize(doc);
                return newGuard;
            }
        }
    }
}
