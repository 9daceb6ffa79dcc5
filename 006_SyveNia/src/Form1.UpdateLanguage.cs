using System.Windows.Forms;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Switches the screen to a language named as in the phrase file's header, e.g. "German",
        /// as the Language list of the Config page does. A host calls it with its own language.
        /// </summary>
        public void UpdateLanguage(string language)
        {
            // The texts go back to their keys while the old language is still selected.
            ResetVisableLanguage();
            labelSelectedLanguage.Text = language;
            Nvm.LanguageCode = language;

            ServiceLog("UI__" + language + "__");
            SetVisableLanguage();
        }
    }
}
