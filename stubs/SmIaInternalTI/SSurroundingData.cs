/*
 * Stand-in for one struct of the speech engine's interop assembly, which cannot be had here. It
 * holds just the fields that TextDocumentBase.BuildSurroundingAreaStruct fills, and is compiled
 * into the library.
 */
namespace SpeechMagic.Interop.SmIaInternalTI
{
    /// <summary>
    /// One area of the document with its position and text
    /// </summary>
    public struct SSurroundingData
    {
        public int areaId;
        public int startPos;
        public int endPos;
        public string text;
    }
}
