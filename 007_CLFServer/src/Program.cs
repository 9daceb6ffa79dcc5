using System;
using System.Threading;
using System.Windows.Forms;

namespace CLFServer
{
	static class Program
	{
		/// <summary>
		/// One server per machine: a second start finds the "CLFServer" mutex taken and ends. The
		/// form holds the mutex and releases it before a restart.
		/// </summary>
		[STAThread]
		static void Main()
		{
			bool createdNew;
			Mutex mutex = new Mutex(true, "CLFServer", out createdNew);
			if (!createdNew)
				return;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Form1 form = new Form1();
			form.AppMutex = mutex;
			Application.Run(form);
		}
	}
}
