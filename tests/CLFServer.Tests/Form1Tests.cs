using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CLFServer;
using TalveDor;
using TeldaLin;
using Xunit;

// The tests share the NVM file, the log folder and port 48548.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CLFServer.Tests
{
	/// <summary>
	/// Runs Form1 on its own STA thread with a message loop, as Program.Main does, and closes it
	/// (after stopping the server it started) on Dispose.
	/// </summary>
	sealed class FormHost : IDisposable
	{
		public Form1 Form;
		readonly Thread thread;

		public FormHost()
		{
			Plant.WaitPortFree();   // Form1 listens on the port when the settings adapter has an address
			var loaded = new ManualResetEventSlim();
			thread = new Thread(() =>
			{
				Form = new Form1();
				Form.Load += (s, e) => loaded.Set();
				Application.Run(Form);
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			Assert.True(loaded.Wait(120000), "Form1 did not load");
		}

		/// <summary>
		/// Runs f on the form's thread, waiting for it at most 60 s.
		/// </summary>
		public T Do<T>(Func<T> f)
		{
			var r = Form.BeginInvoke(f);
			Assert.True(r.AsyncWaitHandle.WaitOne(60000), "the form's thread did not answer");
			return (T)Form.EndInvoke(r);
		}

		public T Field<T>(string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

		public ToolStripMenuItem Item(string name) => Field<ToolStripMenuItem>(name);

		public string Log => Do(() => Field<TextBox>("textBoxLog").Text);

		public void WaitLog(string text, int seconds = 60) => Plant.Until(() => Log.Contains(text), text, seconds);

		public void Dispose()
		{
			try
			{
				// Closing before the server task has logged would leave its lines to a closed form.
				var until = DateTime.Now.AddSeconds(60);
				while (!Log.Contains("Invalid IP") && !Log.Contains("CA>") && DateTime.Now < until)
					Thread.Sleep(100);
				var app = Field<NRTServer__A>("app");
				if (app != null)
					Plant.StopWorker(app);
				if (app?.DiscoveryListener != null)
				{
					app.DiscoveryListener.Close();
					Plant.StopListening(app.Server);
					WaitLog("CLS>Listener Closed");
				}
				// The log task shows what is queued while the form is open.
				Plant.Until(() => Field<System.Collections.Concurrent.ConcurrentQueue<string>>("prints").IsEmpty, "the log shown");
			}
			finally
			{
				Do(() => { Form.Close(); return 0; });
				thread.Join(30000);
			}
		}
	}

	public class Form1Tests : IDisposable
	{
		const string NoAdapter = "NoSuchAdapter";
		readonly NVMManager nvm = NVMManager.Instance;
		readonly string adapter, maintenance;
		readonly bool hide;
		readonly byte mask;

		public Form1Tests()
		{
			nvm.RestoreNVM();
			adapter = nvm.Adapter; maintenance = nvm.MaintenanceTime; hide = nvm.HideOnOperational; mask = nvm.TorchMask;
		}

		public void Dispose()
		{
			nvm.Adapter = adapter; nvm.MaintenanceTime = maintenance; nvm.HideOnOperational = hide; nvm.TorchMask = mask;
			nvm.WriteNVM();
		}

		void Settings(string adapterName, string maintenanceTime = "23-59-59")
		{
			nvm.Adapter = adapterName;
			nvm.MaintenanceTime = maintenanceTime;
			nvm.HideOnOperational = false;
			nvm.TorchMask = 0x05;
			nvm.WriteNVM();
		}

		[Fact]
		public void SettingsRestoreFromAndSaveToTheNvmFile()
		{
			Settings(NoAdapter);
			nvm.HideOnOperational = true;   // only the file holds false now
			using (var host = new FormHost())
			{
				Assert.False(host.Do(() => host.Item("hideOnOpToolStripMenuItem").Checked));
				Assert.Equal(new[] { true, false, true, false }, host.Do(() => new[] { 1, 2, 3, 4 }.Select(t => host.Item($"torch{t}ToolStripMenuItem").Checked).ToArray()));

				host.Do(() => { host.Item("hideOnOpToolStripMenuItem").PerformClick(); return 0; });
				Assert.True(host.Do(() => host.Item("hideOnOpToolStripMenuItem").Checked));
				host.WaitLog("Invalid IP");
			}
			nvm.HideOnOperational = false;
			nvm.RestoreNVM();
			Assert.True(nvm.HideOnOperational);
		}

		[Fact]
		public void AnAdapterWithNoAddressIsRefused()
		{
			Settings(NoAdapter);
			using (var host = new FormHost())
			{
				host.WaitLog(" Invalid IP, Select different Adapter  |");
				Assert.Contains(" IP = " + Environment.NewLine, host.Log);
				Assert.DoesNotContain("CA>Started", host.Log);
			}
		}

		[Fact]
		public void TheServerListensOnTheSettingsAdapter()
		{
			Settings("CutLinc");
			using (var host = new FormHost())
			{
				host.WaitLog("CA>Started @ 10.77.0.1:48548");
				using (var client = new TcpClient("10.77.0.1", 48548))
					client.GetStream().WriteByte(0);
				host.WaitLog("CLS>Connection Request Received.");
				host.WaitLog("CLS>Rejected Connection.");
			}
		}

		[Fact]
		public void TheLogRollsOverAtMaintenanceTimeAndOldFilesAreRemoved()
		{
			// The roll-over starts on a minute boundary: take the next one at least 30 s away (the
			// first log file opens about 5 s after the form loads, later on a busy machine).
			DateTime at = DateTime.Now.AddSeconds(90);
			at = at.AddSeconds(-at.Second).AddMilliseconds(-at.Millisecond);
			Settings(NoAdapter, at.ToString("H-m-s"));

			CLId.IdentifyEnvironment(null);
			string temp = Path.Combine(CLId.RootPath, "CutLinc", "temp");
			Directory.CreateDirectory(temp);   // the installer makes this folder
			string old = Path.Combine(temp, "CLS-test-old.txt"), recent = Path.Combine(temp, "CLS-test-recent.txt");
			File.WriteAllText(old, "");
			File.WriteAllText(recent, "");
			File.SetLastAccessTime(old, DateTime.Now.AddDays(-15));
			File.SetLastAccessTime(recent, DateTime.Now.AddDays(-13));
			try
			{
				using (var host = new FormHost())
				{
					host.WaitLog("FM> Continuing from file: ", 150);
					host.WaitLog("FM> Delete Log: " + old);
				}
				string rolled = Path.Combine(temp, "CLS-" + at.ToString("MM-dd-yyy-HH-mm-ss") + ".txt");
				Assert.Contains("FM> Continuing from file: ", File.ReadAllText(rolled));
				Assert.False(File.Exists(old));
				Assert.True(File.Exists(recent));
			}
			finally
			{
				File.Delete(old);
				File.Delete(recent);
			}
		}
	}
}
