// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control, which does
// not exist here. A plain control that keeps the URL it is handed; it plays nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        /// <summary>
        /// The media file the form hands over to be played.
        /// </summary>
        public string URL { get; set; } = "";

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
