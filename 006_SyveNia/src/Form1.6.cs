using System.Collections.Generic;
using System.Windows.Forms;

namespace SyveNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The window caption, and the name of the mutex that keeps a second copy from starting.
        /// </summary>
        public const string TITLE = "SyveNia";

        /// <summary>
        /// Every control of the form as CreateControlList collects them, deepest first.
        /// </summary>
        private List<Control> ActiveControlList = new List<Control>();
        /// <summary>
        /// The design-time location, size and font of the control at the same index in
        /// ActiveControlList; Form1_SizeChanged scales from these.
        /// </summary>
        private List<Control> OriginalControlList = new List<Control>();
    }
}
