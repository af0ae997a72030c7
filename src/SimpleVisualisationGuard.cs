/*
 * Acts as the visualisation guard for simple documents: it sets the autotext highlight color once
 * on construction, and its check does nothing.
 */
using SpeechMagic.InterActive.Internal;
using SpeechMagic.InterActive.Editor.TextInterface;

namespace SpeechMagic.InterActive.Editor.Internal.Simple
{
    /// <summary>
    /// This class allows to recolor text within one or multiple areas.
    /// </summary>
    public class SimpleVisualisationGuard : VisualisationGuard
    {
        public SimpleVisualisationGuard()
            : base()
        {
            base.AutotextHighlightColor = 0x00ff00; // green
        }

        public override void Check()
        {
            // nothing to do and nothing to check
        }
    }
}
