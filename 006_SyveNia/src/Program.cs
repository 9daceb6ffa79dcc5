using System;

namespace SyveNia
{
    static class Program
    {
        /// <summary>
        /// DesktopHostControl's constructor shows the main form and returns when it closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new DesktopHostControl();
        }
    }
}
