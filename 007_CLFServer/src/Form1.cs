/*
 * Runs the server's main window, which does three jobs: it starts the torch server on the chosen
 * network adapter, pumps log messages to the screen and a rotating log file, and offers a
 * commissioning page for grouping discovered devices into four torch groups. Background tasks
 * started in Form1_Load and callbacks from the server only enqueue text into prints. A single pump
 * task dequeues that text on the UI thread, writes it to textBoxLog and to sw under lockit, and
 * acts on "#Command" messages. Commissioning moves the same DataGridViewRow objects between the
 * found grid, the TorchGroups lists and the torch grid, and saves or loads them as a network
 * definition.
 */
using CutLincAsciiHeaders;
using CutLincDiscovery;
using ZalteNex;
using GarlaZa;
using TelbeRix;
using TeldaLin;
using TalveDor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CLSystemNetworkDefinition;
using System.Linq;


namespace CLFServer
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Filled from any thread by LogHandler and LogHandler2, and emptied one item at a time by
		/// the log pump on the UI thread.
		/// </summary>
		ConcurrentQueue<string> prints = new ConcurrentQueue<string>();
		NRTServer__A app = null;
		CLNetworkHelper clnh = new CLNetworkHelper();
		Color OffGreen = Color.FromArgb(255, 0, 10, 0);
		Color OnGreen = Color.Green;
		bool TextScrollLocked;
		/// <summary>
		/// Guards sw and swFileName, which both the log pump and the file rotation in FileManager
		/// replace.
		/// </summary>
		object lockit = new object();
		StreamWriter sw = null;
		/// <summary>
		/// Added as days to the current time, so log files last accessed more than 14 days ago are
		/// deleted.
		/// </summary>
		readonly int FORTNIGHT = -14;
		string swFileName = "";
		bool hideOnOp = true;
		bool AutoStart = false;
		NVMManager nvm = null;
		public Mutex AppMutex = null;
		/// <summary>
		/// One-based torch number shown in the torch grid; code indexes TorchGroups with
		/// selectedTorch - 1.
		/// </summary>
		int selectedTorch = 1;
		public Form1()
		{
			InitializeComponent();

			nvm = NVMManager.Instance;
			nvm.RestoreNVM();
			hideOnOp = nvm.HideOnOperational;
			hideOnOpToolStripMenuItem.Checked = hideOnOp;

			// Bit n of the stored mask checks torch n+1, so a mask of 0x05 checks Torch 1 and
			// Torch 3.
			torch1ToolStripMenuItem.Checked = ((nvm.TorchMask & 0x01) == 0x01);
			torch2ToolStripMenuItem.Checked = ((nvm.TorchMask & 0x02) == 0x02);
			torch3ToolStripMenuItem.Checked = ((nvm.TorchMask & 0x04) == 0x04);
			torch4ToolStripMenuItem.Checked = ((nvm.TorchMask & 0x08) == 0x08);

			MiraLio.StaticOptions.Option42 = nvm.O42;
			MiraLio.StaticOptions.Option1213 = nvm.O1213;
			MiraLio.StaticOptions.Option513 = nvm.O513;
			MiraLio.StaticOptions.Option617 = nvm.O617;
		    MiraLio.StaticOptions.Option905 = nvm.O905;
			
			textBoxLog.AppendText("Release" + Environment.NewLine);
			
		}
		/// <summary>
		/// Only queues the text; the log pump does the display and file write.
		/// </summary>
		private void LogHandler(string s)
		{
			prints.Enqueue(s);
		}
		private void LogHandler2(string s, VerL verb)
		{
			// When hiding is on, exact bus mode strings switch the tray icon and window state,
			// marshalled to the UI thread through BeginInvoke because this is called from server
			// threads.
			if (hideOnOp)
			{
				if (s.Equals("BMC= CL_BM_OP"))
				{
					textBoxLog?.BeginInvoke(new Action(() =>
					{
						notifyIconSysTray.Icon = AppResources.CLFServerOpMode;
						BackColor = Color.Green;
						WindowState = FormWindowState.Minimized;
					}));
				}
				else if (s.Equals("BMC= CL_BM_NONOP"))
				{
					textBoxLog?.BeginInvoke(new Action(() =>
					{
						notifyIconSysTray.Icon = AppResources.CLFServer;
						BackColor = Color.Red;
						Show();
						notifyIconSysTray.Visible = false;
						WindowState = FormWindowState.Normal;
					}));
				}

			}

			prints.Enqueue(s);
		}

		/// <summary>
		/// Takes "new" to rotate the log file and "clean" to delete old ones; any exception is
		/// swallowed. Because the method is async void, a caller's next call runs as soon as this
		/// one reaches its first await.
		/// </summary>
		private async void FileManager(string arg)
		{
			try
			{
				LogHandler($"FM> {arg} = {DateTime.Now.ToString("MM-dd-yyy-HH-mm-ss")}");

				if (arg.Contains("clean"))
				{
					string lpath = CLId.RootPath + Path.DirectorySeparatorChar + "CutLinc" + Path.DirectorySeparatorChar + "temp";

					if (!Directory.Exists(lpath))
						Directory.CreateDirectory(lpath);

					
					string[] files = Directory.GetFiles(CLId.RootPath + Path.DirectorySeparatorChar + "CutLinc" + Path.DirectorySeparatorChar + "temp");
					foreach (var file in files)
					{
						FileInfo fi = new FileInfo(file);
						// A file is deleted only if it is old, not read-only, and not the file
						// currently being written.
						if (fi.LastAccessTime < DateTime.Now.AddDays(FORTNIGHT))
							if (!fi.IsReadOnly)
								if(fi.FullName != swFileName)
								{
									LogHandler("FM> Delete Log: " + fi.FullName);
									fi.Delete();
								}
					}
					
				}
				else if (arg.Contains("new"))
				{
					// Polls every millisecond until the clock reaches second 0, so a rotation at
					// 02:30:17 opens its new file at 02:31:00.
					while(DateTime.Now.Second != 0)    // Make sure we start on a minute boundary, to ease the filemanagement mental model..
						await Task.Delay(1);

					// Closing and replacing the writer under the lock keeps the log pump from
					// writing to a closed stream.
					lock (lockit)
					{
						sw.Close();
						string temp = swFileName;
						swFileName = CLId.RootPath + Path.DirectorySeparatorChar + "CutLinc" + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "CLS-" + DateTime.Now.ToString("MM-dd-yyy-HH-mm-ss") + ".txt";
						LogHandler("FM> Continuing from file: " + temp);
						sw = new StreamWriter(swFileName);
						sw.AutoFlush = true;
					}
				}
			
			}
			catch {  }
			
		}
		private void Form1_Load(object sender, EventArgs e)
		{

			// Called again later in the torch connection task with LogHandler2 attached; this
			// first call passes a callback that ignores its arguments.
			CLId.IdentifyEnvironment((x,y) =>
			{

			});

			// Starts with only the log page; the Comissioning menu item adds the page back.
			if (tabControl1.TabPages.Contains(tabPageCommissioning))
			{
				tabControl1.TabPages.Remove(tabPageCommissioning);
			}

			// File Manager 
			new Task(async () =>
			{

				// Expects "hour-minute-second". A field that fails to parse becomes 0, and an
				// out-of-range value or a count other than three fields falls back to 23, 59 and
				// 59, so "25-10-5" runs at 23:10:05 and "7" at 23:59:59.
				string[] stime = nvm.MaintenanceTime.Split('-');
				int hour = -1, minute = -1, second = -1;
				if (stime.Length == 3)
				{
					int.TryParse(stime[0],out hour);
					int.TryParse(stime[1], out minute);
					int.TryParse(stime[2], out second);
				}
				hour = hour >= 0 && hour <= 23 ? hour : 23;
				minute = minute >= 0 && minute <= 59 ? minute : 59;
				second = second >= 0 && second <= 59 ? second : 59;

				LogHandler($"FM> MaintenanceTime = {hour}-{minute}-{second}");

				while (true)
				{
					if (DateTime.Now.Hour == hour && DateTime.Now.Minute == minute && DateTime.Now.Second == second)
					{
						FileManager("new");
						FileManager("clean");

						// Waits out the matching second so the rotation and cleanup run once a day
						// rather than on every 100 ms poll.
						while (DateTime.Now.Hour == hour && DateTime.Now.Minute == minute && DateTime.Now.Second == second)
							await Task.Delay(100);
					}

					await Task.Delay(100);
				}

			}, TaskCreationOptions.LongRunning).Start();

			// Update Log
			new Task(async () =>
			{
				string s = "";

				try
				{
					while (true)
					{
						// While scroll lock is on nothing is dequeued, so messages pile up in the
						// queue until it is released.
						if (prints.Count > 0)
						{
							if (!TextScrollLocked)
							{
								// Invoke blocks this task until the UI thread has handled one
								// message, which keeps text in queue order.
								textBoxLog?.Invoke(new Action(() =>
								{
									if (prints.TryDequeue(out s))
									{
										// Warning and error messages are preceded by their banner
										// lines; the message itself is still appended below.
										if (s.Contains("#Warning"))
										{
											foreach (var h in new ASCIIHeaders().Warning)
												textBoxLog.AppendText(h + Environment.NewLine);
										}
										else if (s.Contains("#Error"))
										{
											foreach (var h in new ASCIIHeaders().Error)
												textBoxLog.AppendText(h + Environment.NewLine);
										}
										else if (s.Contains("#Command"))
										{
											if (s.Contains("Restart"))
											{
												// Replaces the queue so pending messages are dropped
												// before the restart.
												prints = new ConcurrentQueue<string>();
												restartMe();
											}
											else if (s.Contains("SwitchBusDiscovery"))
											{
												// Acts as a menu click, toggling the commissioning
												// page.
												comissioningToolStripMenuItem_Click(comissioningToolStripMenuItem, null);
											}
											else if (s.Contains("DiscoveryComplete"))
											{
												// Turns the discovery button green again after
												// buttonEngageDiscovery_Click set it red.
												buttonEngageDiscovery.BackColor = Color.Green;
											}

									}

										textBoxLog.AppendText(s + Environment.NewLine);

										lock (lockit)
										if (sw != null)
										{
											sw.WriteLine(s);
											sw.Flush();
										}
										else
										{
										    // The log file is opened lazily, only once the server
										    // object exists; earlier messages reach the text box
										    // but no file. On failure the next message retries.
										    if (app != null)
										    {
										        try
										        {
										            swFileName = CLId.RootPath + Path.DirectorySeparatorChar + "CutLinc" + Path.DirectorySeparatorChar + "temp" + Path.DirectorySeparatorChar + "CLS-" + DateTime.Now.ToString("MM-dd-yyy-HH-mm-ss") + ".txt";
										            sw = new StreamWriter(swFileName);
										            sw.AutoFlush = true;
										        }
										        catch
										        {
										            // Do nothing, wait for next pass.
										        }
										    }
										}
									}

									Task.Delay(1);

								}));
							}

						}
						else
							await Task.Delay(50);
					}
				}
				catch (Exception exc)
				{
					MessageBox.Show("Log Ouput Fault: {0}",exc.ToString());
				}

			}, TaskCreationOptions.LongRunning).Start();
	
			// Throw out banner
			new Task(() =>
			{
				// Runs the banner on the UI thread, but LogHandler only enqueues, so the lines
				// appear through the pump like any other message.
				textBoxLog?.BeginInvoke(new Action(() =>
				{
					foreach (var h in new ASCIIHeaders().MivaVioHeader)
						LogHandler(h);

					foreach (var h in new ASCIIHeaders().CutLincHeader)
						LogHandler(h);

					LogHandler("");
					LogHandler("");
					LogHandler("");
				}));

			}, TaskCreationOptions.LongRunning).Start();

			// TORCH CONNECTION **************************
			new Task(async () =>
			{
				// Delays server start-up by five seconds; until then app is null.
				await Task.Delay(5000);   // Wait for form0 to render.

				

				CLId.IdentifyEnvironment(LogHandler2);

				CLSystemNetworkDefinitionManager.RootPath = CLId.RootPath;
				// Overrides the value the constructor restored from NVM.
				MiraLio.StaticOptions.Option42 = true;

				app = new NRTServer__A (LogHandler, nvm.TorchMask);

				// The server calls this to rebuild the found-devices grid during discovery.
				app.FoundListUpdated = UpdateFoundListHandler;

				textBoxLog?.BeginInvoke(new Action(() =>
				{
					LogHandler("Server Started");
				}));

				// An empty result or a 169.254 link-local address stops start-up here with a
				// notice, leaving app created but no listener started.
				string IP = clnh.GetAdapterIP(nvm.Adapter);
				if (IP.Equals(""))
				{
					LogHandler("---------------------------------------+");
					LogHandler(" Invalid IP, Select different Adapter  |");
					LogHandler(" or correct the Adapter IP settings.   |");
					LogHandler($" IP = {IP}");
					LogHandler("---------------------------------------+");

					return;
				}
				else if (IP.Contains("169.254"))
				{
					LogHandler("---------------------------------------+");
					LogHandler(" Invalid IP, Select different Adapter  |");
					LogHandler(" or correct the Adapter IP settings.   |");
					LogHandler($" IP = {IP}");
					LogHandler("---------------------------------------+");

					return;
				}
				
				// The same port is used for this adapter lookup and for StartListner below.
				var ep = new IPEndPoint(IPAddress.Parse(IP), 48548);
				var adapterId = clnh.GetLocalMac(ep);
				app.AdapterName = clnh.GetAdapterName(adapterId);
				
				textBoxLog?.BeginInvoke(new Action(() =>
				{
					LogHandler("-------------------------------------------------------------------------");
					LogHandler($"nvm.Adapter Name  = {clnh.GetAdapterName(clnh.GetLocalMac(ep))}");

					// The MAC is printed only when the lookup returns six bytes, as two-digit
					// uppercase hex pairs joined by hyphens.
					if (adapterId.Length == 6)
					{
						LogHandler($"MAC           = {adapterId[0]:X2}-{adapterId[1]:X2}-{adapterId[2]:X2}-{adapterId[3]:X2}-{adapterId[4]:X2}-{adapterId[5]:X2}");
					}
					LogHandler($"DHCP          = {clnh.IsDhcpEnabled(ep)}");

					LogHandler($"IP            = {IP}");
					LogHandler("Port          = 48548");
					adapterId = clnh.GetIPv4Mask(ep);
					// The mask is printed only when four bytes come back.
					if (adapterId.Length == 4)
					{
						LogHandler($"Mask          = {adapterId[0]}.{adapterId[1]}.{adapterId[2]}.{adapterId[3]}");

					}
					LogHandler($"Gateway       = {clnh.GetGateWayIP(clnh.GetAdapterName(clnh.GetLocalMac(ep)))}");
					LogHandler("-------------------------------------------------------------------------");


				}));
				
				try
				{
					if (app.Server.StartListner(IP, 48548, LogHandler))
					{
						FirmwareHelper fw = new FirmwareHelper();
						string[] files = fw.GetFirmwareFiles();
						LogHandler("- Firmware --------------------------------------------------------------");
						foreach (var f in files)
							LogHandler($"> {f}");
						LogHandler("-------------------------------------------------------------------------");

                        // Discovery and service logging are wired up only after the listener
                        // starts; if it fails, only the failure is logged.
                        app.DiscoveryIP = IP;

                        app.DiscoveryListener = new CutLincDiscovery.CLDiscoveryListener(IPAddress.Parse(IP));
                        app.DiscoveryListener.OnServerLogAction += LogHandler2;

                        app.Server.RegisterOnServiceLog(LogHandler2);
                        app.LogActionHandler = LogHandler2;

                        app.StartBusModeWorker();

						LogHandler("CA>Started @ " + IP + ":48548");

					}
					else
					{
						LogHandler("CA>App failed to Start Listener");
					}
				}
				catch (Exception ex)
				{
					LogHandler("CA>App failed, catch: " + ex.Message + " " + ex.ToString());

				}


			}, TaskCreationOptions.LongRunning).Start();


		}
		/// <summary>
		/// Minimizing hides the form to the tray and releases scroll lock so the queue keeps
		/// draining while hidden.
		/// </summary>
		private void Form1_Resize(object sender, EventArgs e)
		{
			if (WindowState == FormWindowState.Minimized)
			{
				Hide();
				notifyIconSysTray.Visible = true;
				TextScrollLocked = false;
				textBoxLog.BackColor=Color.FromArgb(30, 30, 30);
			}
		}
		private void notifyIconSysTray_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
			notifyIconSysTray.Visible = false;
		}
		/// <summary>
		/// Double-clicking toggles scroll lock; a black background shows that the pump has stopped
		/// taking messages.
		/// </summary>
		private void textBoxLog_DoubleClick(object sender, EventArgs e)
		{
			TextScrollLocked = !TextScrollLocked;
			textBoxLog.BackColor = TextScrollLocked ?  Color.Black : Color.FromArgb(30, 30, 30);
		}
		private void hideOnOpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The new setting is written to NVM at once, so the constructor restores it on the
			// next start.
			hideOnOp = !hideOnOp;
			hideOnOpToolStripMenuItem.Checked = hideOnOp;
			nvm.HideOnOperational = hideOnOp;
			nvm.WriteNVM();
		}
		private void notifyIconSysTray_MouseDoubleClick(object sender, EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
			notifyIconSysTray.Visible = false;

		}
		/// <summary>
		/// Checks whether the current Windows identity is in the built-in Administrators role.
		/// </summary>
		public static bool IsAdministrator()
		{
			var identity = WindowsIdentity.GetCurrent();
			var principal = new WindowsPrincipal(identity);
			return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}
		/// <summary>
		/// Disposes the mutex and drops the server reference, then blocks the calling thread for
		/// three seconds before Application.Restart starts a new instance.
		/// </summary>
		private void restartMe()
		{
			if (AppMutex != null)
				AppMutex.Dispose();
			if (app != null)
				app = null;

			Thread.Sleep(3000);
			Application.Restart();
		}
		private void adapterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AdapterDialog ad = new AdapterDialog();
			ad.ShowDialog();

			if (ad.Accepted)
			{
				// Restarts only when the dialog was accepted and the adapter name actually
				// changed.
				if (!nvm.Adapter.Equals(ad.SelectedAdapterName))
				{
					nvm.Adapter = ad.SelectedAdapterName;
					nvm.WriteNVM();
					restartMe();
				}
			}
		}
		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			notifyIconSysTray.Visible = false;
		}
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			notifyIconSysTray.Visible = false;
		}
		protected override void OnClosed(EventArgs e)
		{
			notifyIconSysTray.Visible = false;

			base.OnClosed(e);
		}
		private void textBoxLog_KeyUp(object sender, KeyEventArgs e)
		{
			// Forwards each released key to the server as a ConsoleKey, which needs app to exist
			// already.
			app.ControlKey = (ConsoleKey)e.KeyCode;
		}
		private void comissioningToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (comissioningToolStripMenuItem.Checked)
			{
				comissioningToolStripMenuItem.Checked = false;
				tabControl1.TabPages.Remove(tabPageCommissioning);
				// A zero-width item size hides the tab headers again; the wider size shows them
				// when the page is added.
				tabControl1.ItemSize = new Size(0, 1);
			}
			else
			{
				comissioningToolStripMenuItem.Checked = true;
				tabControl1.TabPages.Add(tabPageCommissioning);
				tabControl1.ItemSize = new Size(150, 25);
				tabControl1.SelectedIndex = 1;
			}

		}

		/// <summary>
		/// Four groups, indexed by torch number minus one, holding rows taken from the found grid;
		/// a row sits in a list but is attached to a grid only while it is shown.
		/// </summary>
		List<DataGridViewRow>[] TorchGroups = new List<DataGridViewRow>[] { new List<DataGridViewRow>(), new List<DataGridViewRow>(), new List<DataGridViewRow>(), new List<DataGridViewRow>(), };

		private void ClearTorches()
		{
			TorchGroups = new List<DataGridViewRow>[] { new List<DataGridViewRow>(), new List<DataGridViewRow>(), new List<DataGridViewRow>(), new List<DataGridViewRow>(), };
			// A null sender makes the handler read whichever radio button is checked and redraw
			// that group.
			radioButtonTorch1_CheckedChanged(null, null);
		}		

		private void buttonDeleteSND_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(CLSystemNetworkDefinitionManager.FileName, "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				CLSystemNetworkDefinitionManager.DeleteSND();
			}
			// Torch groups are cleared even when the deletion is declined.
			ClearTorches();
		}

		private void buttonEngageDiscovery_Click(object sender, EventArgs e)
		{
			var btn = sender as Button;
			if (btn != null)
			{
				dataGridViewFoundItems.Rows.Clear();

				// Sends Enter to the server before switching to discovery; the button stays red
				// until a DiscoveryComplete command arrives.
				app.ControlKey = ConsoleKey.Enter;
				btn.BackColor = Color.Red;
				app.SwitchBusDiscovery();

			}
			ClearTorches();
		}

		/// <summary>
		/// Called by the server, so the rebuild is marshalled to the grid's UI thread.
		/// </summary>
		private void UpdateFoundListHandler()
		{
			dataGridViewFoundItems.BeginInvoke(new Action(() =>
			{
				dataGridViewFoundItems.Rows.Clear();

				foreach (DataGridViewColumn dc in dataGridViewFoundItems.Columns)
				{
					dc.DefaultCellStyle.ForeColor = Color.Black;
				}

				foreach(var n in app.CommishNodes)
				{
					string mac = $"{n.MACAddress[0]:X2}-{n.MACAddress[1]:X2}-{n.MACAddress[2]:X2}-{n.MACAddress[3]:X2}-{n.MACAddress[4]:X2}-{n.MACAddress[5]:X2}";

					bool add = true;
					// A device whose MAC is already in any torch group is not listed again.
					for(int x = 0; x < 4; x++)
					{
						foreach (DataGridViewRow dr in TorchGroups[x])
						{
							if (mac.Equals(dr.Cells[1].Value))
							{
								add = false;
								break;
							}
						}
					}
					if (add)
					{

						add = false;
						string pmac = "";
						// The Paired column shows the partner MAC when some paired entry's origin
						// MAC matches this device, otherwise an empty string.
						foreach (var n2 in app.pairedDevices)
						{
							string pmac2 = $"{n2.OriginMACAddress[0]:X2}-{n2.OriginMACAddress[1]:X2}-{n2.OriginMACAddress[2]:X2}-{n2.OriginMACAddress[3]:X2}-{n2.OriginMACAddress[4]:X2}-{n2.OriginMACAddress[5]:X2}";
							if (pmac2.Equals(mac))
							{
								pmac = $"{n2.PairedMACAddress[0]:X2}-{n2.PairedMACAddress[1]:X2}-{n2.PairedMACAddress[2]:X2}-{n2.PairedMACAddress[3]:X2}-{n2.PairedMACAddress[4]:X2}-{n2.PairedMACAddress[5]:X2}";
								break;
							}
						}
						// Column 2 is hidden and keeps the node object, which the click and save
						// handlers read back.
						dataGridViewFoundItems.Rows.Add(new object[] { n.ObjectType, mac, n, pmac });
					}


				}
			}));
		}

		/// <summary>
		/// Shared by all four radio buttons. It fires for both the button losing its check and the
		/// one gaining it, and only the checked one redraws.
		/// </summary>
		private void radioButtonTorch1_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = null;
	
			if (sender == null)
			{
				rb = radioButtonTorch1.Checked ? radioButtonTorch1 : null;
				rb = radioButtonTorch2.Checked ? radioButtonTorch2 : rb;
				rb = radioButtonTorch3.Checked ? radioButtonTorch3 : rb;
				rb = radioButtonTorch4.Checked ? radioButtonTorch4 : rb;
			}
			else
				rb = (RadioButton)sender;


			if (rb?.Checked ?? false)
			{
				// The button text "1" to "4" gives the torch number.
				int tg = Convert.ToInt32(rb.Text);
				selectedTorch = tg;

				// Clearing first detaches the rows shown before, since a row can belong to only
				// one grid at a time.
				dataGridViewTorchGroup.Rows.Clear();
				foreach (var dr in TorchGroups[selectedTorch - 1])
					dataGridViewTorchGroup.Rows.Add(dr);
			}



		}

		private void dataGridViewFoundItems_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex > -1)
			{
				try
				{
					PALOBJECTS pALOBJECTS = (PALOBJECTS)dataGridViewFoundItems.Rows[e.RowIndex].Cells[0].Value;
					string mac = (string)dataGridViewFoundItems.Rows[e.RowIndex].Cells[1].Value;
					CLDNodeDatagram node = (CLDNodeDatagram)dataGridViewFoundItems.Rows[e.RowIndex].Cells[2].Value;
					DataGridViewRow row = dataGridViewFoundItems.Rows[e.RowIndex];

					// Enforces one device of each type per group, except that a GHMI always goes
					// to group 1 and only one GHMI may exist across the system.
					if (!TorchGroups[selectedTorch - 1].Contains(row))
					{
						if(node.ObjectType == PALOBJECTS.GHMI)
						{
							if(selectedTorch != 1)
								MessageBox.Show("The GHMI object type must be grouped with Torch 1.");
							
							foreach (DataGridViewRow r in TorchGroups[0])
							{
								if ((PALOBJECTS)r.Cells[0].Value == PALOBJECTS.GHMI)
								{
									MessageBox.Show("A system can have only one GHMI.");
									return;
								}
							}
							// The GHMI is filed under torch 1 even after the warning; the refresh
							// at the end sets selectedTorch back from the checked radio button.
							selectedTorch = 1;
						}
						else
						{
							foreach(var r in TorchGroups[selectedTorch - 1])
							{
								if ((PALOBJECTS)r.Cells[0].Value == node.ObjectType)
								{
									MessageBox.Show($"A Torch Group can only have one {node.ObjectType}.");
									return;
								}
							}

							// For a Torch, Loader or Machine, the row whose Paired column names
							// this MAC is moved into the same group with it.
							if ((node.ObjectType == PALOBJECTS.Torch) || (node.ObjectType == PALOBJECTS.Loader) || (node.ObjectType == PALOBJECTS.Machine))
							{
								string mac2 = (string)dataGridViewFoundItems.Rows[e.RowIndex].Cells[1].Value;
								DataGridViewRow remove = null;
								foreach (DataGridViewRow row2 in dataGridViewFoundItems.Rows)
								{
									if (mac2.Equals((string)row2.Cells[3].Value))
									{
										remove = row2;
										TorchGroups[selectedTorch - 1].Add(row2);
										break;
									}
								}
								if (remove != null)
								{
									dataGridViewFoundItems.Rows.Remove(remove);
								}
							}
							else if (node.ObjectType == PALOBJECTS.BootMaster)
							{
								// For a BootMaster, the row whose MAC equals this row's Paired
								// value is moved with it, when there is one.
								string mac2 =  (string)dataGridViewFoundItems.Rows[e.RowIndex].Cells[3].Value;
								if (!mac2.Equals(""))
								{
									DataGridViewRow remove = null;
									foreach (DataGridViewRow row2 in dataGridViewFoundItems.Rows)
									{
										if (mac2.Equals((string)row2.Cells[1].Value))
										{
											remove = row2;
											TorchGroups[selectedTorch - 1].Add(row2);
											break;
										}
									}
									if (remove != null)
									{
										dataGridViewFoundItems.Rows.Remove(remove);
									}
								}
							}
						}
						TorchGroups[selectedTorch - 1].Add(row);
						// Removing from the found grid detaches the row so the refresh can add it
						// to the torch grid.
						dataGridViewFoundItems.Rows.Remove(row);
						radioButtonTorch1_CheckedChanged(null, null);
					}
				}
				catch { }
			}
		}

		private void buttonRestartServer_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Restart?", "Confirm please.", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				restartMe();
			}
		}

		private void buttonCreateSND_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Overwrite SND?", "Confirm please.", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Rebuilds the definition from the four groups in order, with CutGroup set to the
				// zero-based group index for new entries.
				CLSystemNetworkDefinitionManager.NetworkDevices.Clear();

				byte currentRt = 1;
				for (int x = 0; x < 4; x++)
				{
					foreach (DataGridViewRow dr in TorchGroups[x])
					{
						CLDClientDefinition item;
						if (dr.Cells[2].Value is CLDNodeDatagram)
						{
							CLDNodeDatagram dra = (CLDNodeDatagram)dr.Cells[2].Value;
							item = new CLDClientDefinition()
							{
								Name = dra.ObjectType.ToString(),
								ObjectID = Convert.ToString((byte)dra.ObjectType),
								MAC = $"{dra.MACAddress[0]:X2}-{dra.MACAddress[1]:X2}-{dra.MACAddress[2]:X2}-{dra.MACAddress[3]:X2}-{dra.MACAddress[4]:X2}-{dra.MACAddress[5]:X2}",
								DHCP = dra.DHCPEnabled.ToString(),
								IP = $"{dra.IPAddress[0]}.{dra.IPAddress[1]}.{dra.IPAddress[2]}.{dra.IPAddress[3]}",
								SM = $"{dra.IPSubnetMask[0]}.{dra.IPSubnetMask[1]}.{dra.IPSubnetMask[2]}.{dra.IPSubnetMask[3]}",
								UsingRt = "false",
								RtNode = (dra.ObjectType == PALOBJECTS.GHMI ? "31" : currentRt++.ToString()),
								CutGroup = x.ToString(),
								IsMaster = "false",
								IsHMI = dra.ObjectType == PALOBJECTS.GHMI ? "true" : "false",
							};
						}
						else
						{
							byte temp = 0;
							item = (CLDClientDefinition)dr.Cells[2].Value;

							if (byte.TryParse(item.RtNode, out temp))
							{
								// A loaded entry is kept as is and moves the counter past its
								// node, so a stored "4" makes the next discovered device 5; values
								// of 0 or above 30 leave the counter alone.
								currentRt = temp <= 30 && temp != 0 ? (byte)(temp + 1) : currentRt;
							}

						}

						CLSystemNetworkDefinitionManager.NetworkDevices.Add(item);
					}
				}
				// Writes the definition and then a backup copy.
				CLSystemNetworkDefinitionManager.SerializeCollection();
				CLSystemNetworkDefinitionManager.BackupCollection();
			}
		}

		private void buttonLoadSND_Click(object sender, EventArgs e)
		{
			CLSystemNetworkDefinitionManager.DeserializeCollection();
			TorchGroups = new List<DataGridViewRow>[] { new List<DataGridViewRow>(), new List<DataGridViewRow>(), new List<DataGridViewRow>(), new List<DataGridViewRow>(), };

			// A temporary grid that only builds the rows; they are put into TorchGroups and later
			// detached.
			DataGridView dgv = new DataGridView();
			dgv.Columns.Add("Device", "Device");
			dgv.Columns.Add("MAC", "MAC");
			dgv.Columns.Add("CLD", "CLD");
			dgv.Columns.Add("Paired", "Paired");
			foreach (DataGridViewColumn dc in dgv.Columns)
			{
				dc.DefaultCellStyle.ForeColor = Color.Black;
				dc.DefaultCellStyle.BackColor = Color.Green;
			}

			dgv.Rows.Clear();

			byte cutgroup = 0;

                    
			// Devices whose CutGroup does not parse get no row.
			foreach (var d in CLSystemNetworkDefinitionManager.NetworkDevices)
			{
				CLDNodeDatagram n = new CLDNodeDatagram();						
								
				if (byte.TryParse(d.CutGroup, out cutgroup))
				{
					n.CuttingGroup = cutgroup;
					dgv.Rows.Add(new object[] { (PALOBJECTS)Convert.ToByte(d.ObjectID), d.MAC, d,"" });				
				}
				else
				{
					Console.WriteLine("Woops");
				}
			}

			// Stops one short of Rows.Count, leaving out the grid's trailing new-row entry.
			for (int x = 0; x < dgv.Rows.Count - 1; x++)
			{
				DataGridViewRow r = dgv.Rows[x];
				if (byte.TryParse(((CLDClientDefinition)r.Cells[2].Value).CutGroup, out cutgroup))
				{
					// CutGroup indexes TorchGroups directly, so only 0 to 3 fit; a larger value
					// raises an IndexOutOfRangeException.
					TorchGroups[cutgroup].Add(r);

				}

			}

			for(int x = 0; x < 4; x++)
			{
				foreach(DataGridViewRow dr in TorchGroups[x])
				{
					string mac_1 = dr.Cells[1].Value as string;		// The MAC from the SND file.
					string mac_2 = null;	// The MAC from the GridRow
					DataGridViewRow remove = null;

					// Drops a found-grid row whose MAC matches a loaded entry, so a device is not
					// listed in both places.
					foreach(DataGridViewRow r in dataGridViewFoundItems.Rows)
					{
						mac_2 = r.Cells[1].Value as string;

						if (mac_2 != null)
						{
							if (mac_2 != null)
							{
								if (mac_2.Equals(mac_1))
								{
									remove = r;
									break;
								}

							}
						}
					}

					if(remove != null)
					{
						dataGridViewFoundItems.Rows.Remove(remove);
					}


				}
			}

			// Detaches the loaded rows from the temporary grid so the refresh can add them to the
			// torch grid.
			dgv.Rows.Clear();
			radioButtonTorch1_CheckedChanged(null, null);
		}

		private void dataGridViewTorchGroup_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			
			try
			{
				PALOBJECTS pALOBJECTS = (PALOBJECTS)dataGridViewTorchGroup.Rows[e.RowIndex].Cells[0].Value;
				string mac = (string)dataGridViewTorchGroup.Rows[e.RowIndex].Cells[1].Value;
				CLDNodeDatagram node = (CLDNodeDatagram)dataGridViewTorchGroup.Rows[e.RowIndex].Cells[2].Value;
				DataGridViewRow row = dataGridViewTorchGroup.Rows[e.RowIndex];

				// The row leaves the torch grid before joining the found grid, because a row can
				// belong to only one grid; any exception shows a message instead.
				if(TorchGroups[selectedTorch-1].Remove(row))
				{
					dataGridViewTorchGroup.Rows.Remove(row);
					dataGridViewFoundItems.Rows.Add(row);
				}
				
			}
			catch(Exception exc)
			{
				Console.WriteLine(exc.ToString());
				MessageBox.Show("Item cannot be remove.");
			}
		}

		private void dataGridViewFoundItems_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Parses the hyphenated hex MAC back into bytes; a part that fails to parse stays 0,
			// and only a six-part MAC is sent to the server.
			string mac = dataGridViewFoundItems.Rows[e.RowIndex].Cells[1].Value as string;

			if (mac != null)
			{
				string[] s = mac.Split('-');
				byte[] b = new byte[s.Length];
				for (int x = 0; x < s.Length; x++)
				{
					byte.TryParse(s[x], System.Globalization.NumberStyles.HexNumber,null, out b[x]);
				}
				if (b.Length == 6)
				{
					app.ActivateLED = b;
				}

			}
		}
	}
}
