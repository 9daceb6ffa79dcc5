using System.Drawing;

namespace SyveNia
{
    /// <summary>
    /// A text shown to the operator with the one-letter key the charts use for it, e.g. "Quality"
    /// with 'Q'.
    /// </summary>
    public class CutTag
    {
        public string Text { get; set; }
        public char Key { get; set; }

        /// <summary>
        /// The quality icon of the key: N none, S severance, Q quality, P production, O optimal;
        /// null for any other key.
        /// </summary>
        public Image Image
        {
            get
            {
                switch (Key)
                {
                    case 'N': return FlpResource.none;
                    case 'S': return FlpResource.severance;
                    case 'Q': return FlpResource.quality;
                    case 'P': return FlpResource.production;
                    case 'O': return FlpResource.optimal;
                    default: return null;
                }
            }
        }

        public CutTag(string text, char key)
        {
            Text = text;
            Key = key;
        }
    }
}
