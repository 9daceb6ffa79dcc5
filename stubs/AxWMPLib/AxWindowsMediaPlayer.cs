// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control, which does
// not exist here. A plain control that keeps the URL it is handed and shows it; it plays nothing.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = "";

        /// <summary>
        /// The media file the form hands over to be played.
        /// </summary>
        public string URL
        {
            get { return url; }
            set { url = value; Invalidate(); }
        }

        /// <summary>
        /// The player settings the form restores from its resources; kept as handed over.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, url, Font, ClientRectangle, Color.WhiteSmoke);
        }
    }
}
