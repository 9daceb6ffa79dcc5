using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CLNrt;
using CLSystemNetworkDefinition;
using CutLincDiscovery;
using GarlaZa;
using TalveDor;
using TelbeRix;
using TeldaLin;
using Xunit;
using ZalteNex;

namespace CLFServer.Tests
{
	/// <summary>
	/// Helpers of the network job tests. They run in the plant network (namespace cutlinc), where
	/// the adapter CutLinc holds 10.77.0.1.
	/// </summary>
	static class Plant
	{
		public const string IP = "10.77.0.1";

		/// <summary>
		/// Waits until done, for at most the given seconds (generous: the machine may be busy).
		/// </summary>
		public static void Until(Func<bool> done, string what, int seconds = 60)
		{
			var until = DateTime.Now.AddSeconds(seconds);
			while (!done())
			{
				Assert.True(DateTime.Now < until, "timed out waiting for " + what);
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// The bus worker of NRTServer__A has no stop of its own (it runs as long as the program).
		/// Its bus mode is static, so a worker left running would drive the next test's bus.
		/// </summary>
		public static void StopWorker(NRTServer__A app)
		{
			var worker = (Thread)typeof(NRTServer__A).GetField("BusModeThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
			worker?.Abort();
			worker?.Join(30000);
		}

		/// <summary>
		/// Raises a control's event through its protected On... method, as a user action does.
		/// </summary>
		public static void Raise(Control c, string method, EventArgs e)
		{
			c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
		}

		/// <summary>
		/// Stops a server's listener and waits until nothing listens on the port any more.
		/// StopListener returns false, leaving the listener open, when a connection is lost while it
		/// closes them (the list changes under its foreach): it is called again then.
		/// </summary>
		public static void StopListening(CutLincServerInterface server)
		{
			Until(server.StopListener, "the listener stopped");
			WaitPortFree();
		}

		/// <summary>
		/// Waits until nothing takes connections on the server port, so that a test's own listener gets it.
		/// </summary>
		public static void WaitPortFree()
		{
			Until(() =>
			{
				try { using (new TcpClient(IP, 48548)) return false; }
				catch (SocketException) { return true; }
			}, "nothing listening on port 48548");
		}

		/// <summary>
		/// A GarlaZaServer listening on the port, with these devices in its list and its log lines in log.
		/// </summary>
		public static GarlaZaServer Listening(StringBuilder log, params CLDClientDefinition[] devices)
		{
			var server = new GarlaZaServer();
			server.RegisterOnServiceLog((s, v) => { lock (log) log.AppendLine(s); });
			server.ListOfClientDefinitions.AddRange(devices);
			WaitPortFree();
			server.StartListner(IP, 48548, null);
			return server;
		}

		public static bool Logged(StringBuilder log, string text)
		{
			lock (log) return log.ToString().Contains(text);
		}

		public static TcpClient Connect()
		{
			var until = DateTime.Now.AddSeconds(60);
			while (true)
			{
				try { return new TcpClient(IP, 48548); }
				catch (SocketException) when (DateTime.Now < until) { Thread.Sleep(100); }
			}
		}

		/// <summary>
		/// Reads until the server closes the connection (a read waits up to 60 s).
		/// </summary>
		public static byte[] ReadToEnd(TcpClient c)
		{
			c.ReceiveTimeout = 60000;
			var ms = new MemoryStream();
			c.GetStream().CopyTo(ms);
			return ms.ToArray();
		}

		public static CLDClientDefinition Device(PALOBJECTS type, string mac, int node)
		{
			return new CLDClientDefinition { Name = type.ToString(), ObjectID = ((int)type).ToString(), MAC = mac, DHCP = "False", IP = IP, RtNode = node.ToString(), CutGroup = "0", IsHMI = type == PALOBJECTS.GHMI ? "true" : "false" };
		}
	}

	/// <summary>
	/// A temporary root folder for CutLinc/ (CLId.RootPath; HOME of a child server), restored and
	/// removed on Dispose.
	/// </summary>
	sealed class TempRoot : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "clf-" + Guid.NewGuid().ToString("N"));
		readonly string oldRoot;

		public TempRoot()
		{
			CLId.IdentifyEnvironment(null);
			oldRoot = CLId.RootPath;
			Directory.CreateDirectory(Path.Combine(Dir, "CutLinc", "temp"));
			Use(Dir, "SND.xml");
		}

		static void Use(string root, string file)
		{
			CLId.RootPath = root;
			CLSystemNetworkDefinitionManager.FileName = file;
			CLSystemNetworkDefinitionManager.RootPath = root;
			// A load from a missing file keeps the list it had: start each test from none.
			CLSystemNetworkDefinitionManager.NetworkDevices = new List<CLDClientDefinition>();
		}

		public string Discovery(string file) => Path.Combine(Dir, "CutLinc", "Discovery", file);

		public void WriteSnd(params CLDClientDefinition[] devices)
		{
			CLSystemNetworkDefinitionManager.NetworkDevices = devices.ToList();
			CLSystemNetworkDefinitionManager.SerializeCollection();
		}

		public void Dispose()
		{
			Use(oldRoot, "SND.xml");
			try { Directory.Delete(Dir, true); } catch { }
		}
	}

	/// <summary>
	/// A child program (mono), its output collected; killed on Dispose.
	/// </summary>
	sealed class Child : IDisposable
	{
		Process process;
		readonly StringBuilder output = new StringBuilder();

		public Child(string exe, string args, string home = null, string dir = null)
		{
			var psi = new ProcessStartInfo("mono", $"\"{exe}\" {args}")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = dir ?? Path.GetDirectoryName(exe),
			};
			if (home != null)
				psi.EnvironmentVariables["HOME"] = home;
			process = Process.Start(psi);
			process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
		}

		/// <summary>
		/// The program's file in the build output (not xunit's shadow copy).
		/// </summary>
		public static string Exe(Type t) => new Uri(t.Assembly.CodeBase).LocalPath;

		/// <summary>
		/// The stand-in field devices: TYPE MAC NODE triples.
		/// </summary>
		public static Child Nodes(string args) => new Child(Exe(typeof(DeviceNodes.Program)), args);

		public string Output { get { lock (output) return output.ToString(); } }

		public void Send(string line) => process.StandardInput.WriteLine(line);

		public void Dispose()
		{
			if (process == null)
				return;
			try { process.Kill(); } catch { }
			process.WaitForExit(10000);
			process.Dispose();
			process = null;
		}
	}

	/// <summary>
	/// NRTServer__A started the way Form1 starts it, on the plant adapter; stopped on Dispose.
	/// </summary>
	sealed class BusServer : IDisposable
	{
		public readonly NRTServer__A App;
		readonly StringBuilder log = new StringBuilder();

		void Log(string s) { lock (log) log.AppendLine(s); }

		public BusServer()
		{
			App = new NRTServer__A(Log, 0x0F);
			Plant.WaitPortFree();
			Assert.True(App.Server.StartListner(Plant.IP, 48548, Log));
			App.DiscoveryIP = Plant.IP;
			App.DiscoveryListener = new CLDiscoveryListener(IPAddress.Parse(Plant.IP));
			App.DiscoveryListener.OnServerLogAction += (s, v) => Log(s);
			App.Server.RegisterOnServiceLog((s, v) => Log(s));
			App.LogActionHandler = (s, v) => Log(s);
			App.StartBusModeWorker();
		}

		public string Text { get { lock (log) return log.ToString(); } }

		public void WaitLog(string text, int seconds = 20) => Plant.Until(() => Text.Contains(text), text, seconds);

		public void Dispose()
		{
			Plant.StopWorker(App);
			App.DiscoveryListener?.Close();
			Plant.StopListening(App.Server);
			App.udpLogClient?.Stop();
		}
	}

	public class NetworkJobsTests
	{
		const string FLGC = "FLGC 02:00:00:00:00:01 1", FL300 = "FL300 02:00:00:00:00:02 2", GHMI = "GHMI 02:00:00:00:00:1F 31";

		static readonly CLDClientDefinition[] Devices =
		{
			Plant.Device(PALOBJECTS.FLGC, "02-00-00-00-00-01", 1),
			Plant.Device(PALOBJECTS.FL300, "02-00-00-00-00-02", 2),
			Plant.Device(PALOBJECTS.GHMI, "02-00-00-00-00-1F", 31),
		};

		[Fact]
		public void BusStartUpBringsTheSndNodesToOpAndRoutesTheirFrames()
		{
			using (var root = new TempRoot())
			{
				root.WriteSnd(Devices);
				using (var server = new BusServer())
				using (var nodes = Child.Nodes($"{FLGC} {FL300} {GHMI}"))
				{
					server.WaitLog("BMC= CL_BM_OP");
					string log = server.Text;
					int[] order = new[] { "BMC= CL_BM_NONOP", "CLS>Accepted Connection:     MAC=2:0:0:0:0:1 ", "CLA>All clients connected..", "CLA>Activating Bus Master.", "BMC= CL_BM_PREOP_NRT", "BMC= CL_BM_OP" }.Select(s => log.IndexOf(s)).ToArray();
					Assert.DoesNotContain(-1, order);
					Assert.Equal(order.OrderBy(i => i), order);
					Assert.Contains("CLS>Accepted Connection:     MAC=2:0:0:0:0:31 ", log);
					Assert.Contains("FL300 node 2: activated: node 2, cut group 0, server 10.77.0.1:48548", nodes.Output);
					Assert.Equal(new[] { "1:1", "2:2", "31:3" }, server.App.Server.Connections.ToArray().Select(c => $"{c.Node}:{c.PAL.Object}").OrderBy(s => s));

					// Node 31 (the HMI) writes the FLGC's set point: routed to node 1, which reports it back to the HMI.
					nodes.Send("write 31 1 PlasmaSetpoint 55");
					Plant.Until(() => nodes.Output.Contains("GHMI node 31: node 1 PlasmaSetpoint_U16 = 55"), "the value at the HMI");
					Assert.Contains("FLGC node 1: write applied: PlasmaSetpoint_U16 = 55", nodes.Output);

					// The heartbeat watchdog would drop a silent connection 5 + 3 s after it opened.
					Thread.Sleep(9000);
					Assert.DoesNotContain("Heartbeat Elapsed", server.Text);
					Assert.Equal(3, server.App.Server.Connections.Count);

					nodes.Dispose();
					server.WaitLog("Server.ConnectionLost");
					server.WaitLog("CLA>Lost Connection, now [");
					Plant.Until(() => server.Text.Substring(server.Text.IndexOf("CLA>Lost Connection")).Contains("BMC= CL_BM_NONOP"), "NONOP");
				}
			}
		}

		[Fact]
		public void AMacNotInTheSndIsRefused()
		{
			var log = new StringBuilder();
			var server = Plant.Listening(log, Plant.Device(PALOBJECTS.FLGC, "2:0:0:0:0:1", 1));
			try
			{
				using (var c = Plant.Connect())
				{
					byte[] frame = new CLMacFrame().toStream(new byte[] { 2, 0, 0, 0, 0, 0x99 });
					c.GetStream().Write(frame, 0, frame.Length);
					Assert.Empty(Plant.ReadToEnd(c));   // closed by the server
				}
				Plant.Until(() => Plant.Logged(log, "CLS>Rejected Connection from Phy: 2:0:0:0:0:153"), "the refusal");
				Assert.Empty(server.Connections);
			}
			finally
			{
				Plant.StopListening(server);
			}
		}

		[Fact]
		public void AnAppFirmwareRequestFromAnUnregisteredConnectionIsProcessed()
		{
			var log = new StringBuilder();
			var server = Plant.Listening(log);
			try
			{
				// No device is connected, so no node is told of the request; the firmware is looked up all the same.
				using (var c = Plant.Connect())
				{
					c.GetStream().Write(new byte[] { 0x7E, 0xE0, (byte)PALOBJECTS.FLGC, 0x7E }, 0, 4);
					Plant.Until(() => Plant.Logged(log, "CLS>Processing App Firmware Request."), "the firmware request");
				}
			}
			finally
			{
				Plant.StopListening(server);
			}
		}

		[Fact]
		public void ADeviceThatLeavesIsDroppedWithoutACloseAction()
		{
			var log = new StringBuilder();
			var server = Plant.Listening(log, Plant.Device(PALOBJECTS.FLGC, "2:0:0:0:0:1", 1));   // no RegisterClientCloseAction
			try
			{
				using (var c = Plant.Connect())
				{
					byte[] frame = new CLMacFrame().toStream(new byte[] { 2, 0, 0, 0, 0, 1 });
					c.GetStream().Write(frame, 0, frame.Length);
					Plant.Until(() => server.Connections.Count == 1, "the device accepted");
				}
				Plant.Until(() => Plant.Logged(log, "Server.ConnectionLost"), "the lost connection");
				Plant.Until(() => server.Connections.Count == 0, "the connection removed");
			}
			finally
			{
				Plant.StopListening(server);
			}
		}

		[Fact]
		public void AMalformedIdentificationIsRejected()
		{
			var log = new StringBuilder();
			var server = Plant.Listening(log);
			try
			{
				using (var c = Plant.Connect())
				{
					// A MAC frame that runs past twelve bytes without its closing 0x7E.
					byte[] frame = new byte[] { 0x7E, 0x01 }.Concat(Enumerable.Repeat((byte)0x11, 14)).ToArray();
					c.GetStream().Write(frame, 0, frame.Length);
					Assert.Empty(Plant.ReadToEnd(c));
				}
				Plant.Until(() => Plant.Logged(log, "CLS>Rejected Connection."), "the rejection");
				Assert.Contains("CLS>Remote Request, NOT_ACCEPTED", log.ToString());
				Assert.Contains("CLS>Unknown Request from IP : 10.77.0.1", log.ToString());
				Assert.Empty(server.Connections);
			}
			finally
			{
				Plant.StopListening(server);
			}
		}

		[Fact]
		public void TheSndClientGetsTheServersDevices()
		{
			using (var root = new TempRoot())
			{
				// No node is running: the server stays in NONOP and keeps activating its SND entries.
				root.WriteSnd(Devices[0], Devices[2]);
				using (var server = new BusServer())
				{
					// It waits up to 30 s for an activation; its reads have no timeout.
					var asking = System.Threading.Tasks.Task.Run(() => new CutLincSndClient("CutLinc"));
					Assert.True(asking.Wait(120000), "the SND client did not end");
					var client = asking.Result;
					Assert.NotNull(client.SND);
					Assert.Equal(new[] { $"{Devices[0].Name} 1 2:0:0:0:0:1 1", $"{Devices[2].Name} 3 2:0:0:0:0:31 31" }, client.SND.Select(d => $"{d.Name} {d.ObjectID} {d.MAC} {d.RtNode}"));
					Assert.Contains("CLS>SND transfer complete.", server.Text);
				}
			}
		}

		[Fact]
		public void TheTextJobIsStreamed()
		{
			using (var root = new TempRoot())
			{
				string job = Path.Combine(root.Dir, "job.txt");
				File.WriteAllText(job, "G01 X10 Y20\nM30\n");
				var server = new GarlaZaServer { CurrentJobToStream = job };
				Plant.WaitPortFree();
				server.StartListner(Plant.IP, 48548, null);
				try
				{
					using (var c = Plant.Connect())
					{
						c.GetStream().Write(new byte[] { 0x7E, 0xDE }, 0, 2);
						c.ReceiveTimeout = 60000;   // the server leaves the socket open
						var r = new BinaryReader(c.GetStream());
						int length = r.ReadInt32();   // host order
						Assert.Equal("G01 X10 Y20\nM30\n", Encoding.ASCII.GetString(r.ReadBytes(length)));
					}
				}
				finally
				{
					Plant.StopListening(server);
				}
			}
		}

		[Fact]
		public void InOpTheLogLinesGoToTheHmiOverUdp()
		{
			using (var root = new TempRoot())
			using (var hmiLog = new UdpClient(1200))
			{
				root.WriteSnd(Devices[1], Devices[2]);
				using (var server = new BusServer())
				using (var nodes = Child.Nodes($"{FL300} {GHMI}"))
				{
					server.WaitLog("BMC= CL_BM_OP");
					// On entering OP the server tells the HMI (node 31) the power supply type of cut group 0.
					IPEndPoint from = null;
					string line = "";
					DateTime until = DateTime.Now.AddSeconds(60);
					while (!line.Contains("63:PowerTypeCG0_U8") && hmiLog.Client.Poll((int)Math.Max(0, (until - DateTime.Now).TotalMilliseconds) * 1000, SelectMode.SelectRead))
						line = Encoding.ASCII.GetString(hmiLog.Receive(ref from));
					Assert.Contains("63:PowerTypeCG0_U8", line);
					Assert.Contains(line.TrimEnd(), server.Text);
				}
			}
		}

		[Fact]
		public void WithoutAnHmiInTheSndTheBusWorkerGoesOnInOp()
		{
			using (var root = new TempRoot())
			{
				root.WriteSnd(Devices[0], Devices[1]);
				using (var server = new BusServer())
				using (var nodes = Child.Nodes($"{FLGC} {FL300}"))
				{
					server.WaitLog("BMC= CL_BM_OP", 60);
					// The worker still runs its OP passes: it sees the nodes leave.
					nodes.Dispose();
					server.WaitLog("CLA>Lost Connection, now [", 60);
				}
			}
		}

		[Fact]
		public void FirmwareAndSideLoadRequestsAreServed()
		{
			using (var root = new TempRoot())
			{
				// The firmware folder is <HOME>/CutLinc/Firmware; the side-load folder C:\ControllerData\bin
				// is C:/ControllerData/bin under the server's working folder here.
				Directory.CreateDirectory(Path.Combine(root.Dir, "CutLinc", "Firmware"));
				File.WriteAllText(Path.Combine(root.Dir, "CutLinc", "Firmware", "FLGC-50.08.00.000.bit"), "FLGC-IMAGE");
				string sideLoad = Path.Combine(root.Dir, "C:", "ControllerData", "bin");
				Directory.CreateDirectory(sideLoad);
				File.WriteAllText(Path.Combine(sideLoad, "G23-2.3.4.5.bin"), "G23-IMAGE");
				File.WriteAllText(Path.Combine(sideLoad, "BRTM-6.7.8.9.bin"), "BRTM-IMAGE");
				root.WriteSnd(Devices[0], Devices[2]);

				// CLFServer itself, with this root as its HOME (Mono reads HOME once per process).
				Plant.WaitPortFree();
				using (var server = new Child(Child.Exe(typeof(Form1)), "", root.Dir, root.Dir))
				using (var nodes = Child.Nodes($"{FLGC} {GHMI}"))
				{
					Func<string> log = () =>
					{
						string file = Directory.GetFiles(Path.Combine(root.Dir, "CutLinc", "temp"), "CLS-*.txt").FirstOrDefault();
						if (file == null)
							return "";
						using (var r = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
							return r.ReadToEnd();
					};
					Plant.Until(() => log().Contains("BMC= CL_BM_OP"), "OP", 120);
					Plant.Until(() => log().Contains("Server> Advertising  UpdateVersion_U64, 50.8.0.0"), "the advertised version");

					Func<byte[], byte[]> request = bytes =>
					{
						using (var c = Plant.Connect())
						{
							c.GetStream().Write(bytes, 0, bytes.Length);
							return Plant.ReadToEnd(c);
						}
					};
					// The size in network order, for a side-load then its version, then the file.
					Assert.Equal(new byte[] { 0, 0, 0, 10 }.Concat(Encoding.ASCII.GetBytes("FLGC-IMAGE")), request(new byte[] { 0x7E, 0xE0, (byte)PALOBJECTS.FLGC, 0x7E }));
					Assert.Equal(new byte[] { 0, 0, 0, 9, 2, 3, 4, 0 }.Concat(Encoding.ASCII.GetBytes("G23-IMAGE")), request(new byte[] { 0x7E, 0xE1, 0x7E }));
					Assert.Equal(new byte[] { 0, 0, 0, 10, 6, 7, 8, 0 }.Concat(Encoding.ASCII.GetBytes("BRTM-IMAGE")), request(new byte[] { 0x7E, 0xE2, 0x7E }));
				}
			}
		}
	}

	/// <summary>
	/// Form1's commissioning tab with the stand-in nodes. Form1 runs in this process on its own UI
	/// thread (FormHost), with the settings adapter CutLinc and CutLinc/ under a temporary root.
	/// </summary>
	public class CommissioningTests : IDisposable
	{
		const string FLGC = "FLGC 02:00:00:00:00:01 1", FL300 = "FL300 02:00:00:00:00:02 2", GHMI = "GHMI 02:00:00:00:00:1F 31";
		const string Found = "dataGridViewFoundItems", Torch = "dataGridViewTorchGroup";
		readonly NVMManager nvm = NVMManager.Instance;
		readonly string adapter;
		readonly bool o513, o905;
		readonly TempRoot root = new TempRoot();

		public CommissioningTests()
		{
			nvm.RestoreNVM();
			adapter = nvm.Adapter; o513 = nvm.O513; o905 = nvm.O905;
			nvm.Adapter = "CutLinc"; nvm.O513 = false; nvm.O905 = false;
			nvm.WriteNVM();
		}

		public void Dispose()
		{
			nvm.Adapter = adapter; nvm.O513 = o513; nvm.O905 = o905;
			nvm.WriteNVM();
			MiraLio.StaticOptions.Option513 = false;
			MiraLio.StaticOptions.Option905 = false;
			root.Dispose();
		}

		/// <summary>
		/// Rows as "objectID MAC paired", without the new-row placeholder.
		/// </summary>
		static string[] Rows(FormHost h, string grid)
		{
			return h.Do(() => h.Field<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
				.Select(r => $"{(int)(PALOBJECTS)r.Cells[0].Value} {r.Cells[1].Value} {r.Cells[3].Value}").OrderBy(x => x).ToArray());
		}

		static void Press(FormHost h, string button)
		{
			h.Do(() => { Plant.Raise(h.Field<Button>(button), "OnClick", EventArgs.Empty); return 0; });
		}

		/// <summary>
		/// Presses a button that asks first, and answers its message box.
		/// </summary>
		static void PressAndAnswer(FormHost h, string button, string caption, DialogResult answer)
		{
			h.Form.BeginInvoke(new Action(() => Plant.Raise(h.Field<Button>(button), "OnClick", EventArgs.Empty)));
			Form box = null;
			Plant.Until(() => (box = h.Do(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption))) != null, "the message box " + caption);
			h.Do(() => box.DialogResult = answer);
		}

		static void Click(FormHost h, string grid, string mac, bool header = false)
		{
			h.Do(() =>
			{
				var g = h.Field<DataGridView>(grid);
				int row = g.Rows.Cast<DataGridViewRow>().First(r => mac.Equals(r.Cells[1].Value)).Index;
				if (header)
					Plant.Raise(g, "OnRowHeaderMouseClick", new DataGridViewCellMouseEventArgs(-1, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
				else
					Plant.Raise(g, "OnCellClick", new DataGridViewCellEventArgs(0, row));
				return 0;
			});
		}

		static void Discover(FormHost h)
		{
			h.WaitLog("CA>Started @ 10.77.0.1:48548");
			Press(h, "buttonEngageDiscovery");
			Plant.Until(() => Rows(h, Found).Length == 3, "three found nodes");
		}

		[Fact]
		public void BeginDiscoveryFillsTheFoundGrid()
		{
			using (var nodes = Child.Nodes($"{FLGC} {FL300} {GHMI}"))
			using (var h = new FormHost())
			{
				Discover(h);
				Assert.Equal(new[] { "1 02-00-00-00-00-01 02-00-00-00-00-02", "2 02-00-00-00-00-02 ", "3 02-00-00-00-00-1F " }, Rows(h, Found));
				Assert.Equal(4, h.Log.Split('\n').Count(l => l.StartsWith("StartDatagram: ")));
				Assert.Contains("> Received FL300 using MAC, 2:0:0:0:0:2 : 10.77.0.1", h.Log);
			}
		}

		[Fact]
		public void GroupingBuildsTheTorchGroupsIdentifiesAndResets()
		{
			using (var nodes = Child.Nodes($"{FLGC} {FL300} {GHMI}"))
			using (var h = new FormHost())
			{
				Discover(h);
				Click(h, Found, "02-00-00-00-00-02", header: true);
				Plant.Until(() => nodes.Output.Contains("FL300 node 2: identify: LED on"), "the identify LED");

				Click(h, Found, "02-00-00-00-00-01");
				Click(h, Found, "02-00-00-00-00-02");
				Assert.Equal(new[] { "1 02-00-00-00-00-01 02-00-00-00-00-02", "2 02-00-00-00-00-02 " }, Rows(h, Torch));
				Assert.Equal(new[] { "3 02-00-00-00-00-1F " }, Rows(h, Found));
				h.Do(() => h.Field<RadioButton>("radioButtonTorch2").Checked = true);
				Assert.Empty(Rows(h, Torch));
				h.Do(() => h.Field<RadioButton>("radioButtonTorch1").Checked = true);
				Assert.Equal(2, Rows(h, Torch).Length);

				Directory.CreateDirectory(Path.GetDirectoryName(root.Discovery("SND.xml")));
				File.WriteAllText(root.Discovery("SND.xml"), "");
				PressAndAnswer(h, "buttonDeleteSND", "Delete", DialogResult.Yes);
				Plant.Until(() => !File.Exists(root.Discovery("SND.xml")), "the SND deleted");
				Plant.Until(() => Rows(h, Torch).Length == 0, "the torch groups cleared");
			}
		}

		[Fact]
		public void SaveWritesTheSndAndLoadReadsItBack()
		{
			nvm.O513 = true;   // the SND is then SNDU.xml
			nvm.WriteNVM();
			using (var nodes = Child.Nodes($"{FLGC} {FL300} {GHMI}"))
			using (var h = new FormHost())
			{
				Discover(h);
				foreach (string mac in new[] { "02-00-00-00-00-01", "02-00-00-00-00-02", "02-00-00-00-00-1F" })
					Click(h, Found, mac);
				PressAndAnswer(h, "buttonCreateSND", "Confirm please.", DialogResult.Yes);
				List<CLDClientDefinition> saved = null;
				Plant.Until(() =>
				{
					try
					{
						using (var f = File.OpenRead(root.Discovery("SNDU.xml")))
							saved = (List<CLDClientDefinition>)new System.Xml.Serialization.XmlSerializer(typeof(List<CLDClientDefinition>)).Deserialize(f);
						return true;
					}
					catch (Exception) { return false; }   // not there yet, or still being written
				}, "SNDU.xml");
				Assert.False(File.Exists(root.Discovery("SND.xml")));
				Plant.Until(() => File.Exists(root.Discovery("SNDU.xmlbak")), "its backup");
				Assert.Equal(new[] { "1 02-00-00-00-00-01 1 0 false", "2 02-00-00-00-00-02 2 0 false", "3 02-00-00-00-00-1F 31 0 true" },
					saved.Select(d => $"{d.ObjectID} {d.MAC} {d.RtNode} {d.CutGroup} {d.IsHMI}"));

				// A new discovery empties the torch groups; Load puts the saved devices back.
				Press(h, "buttonEngageDiscovery");
				Plant.Until(() => Rows(h, Found).Length == 3 && Rows(h, Torch).Length == 0, "a new discovery");
				Press(h, "buttonLoadSND");
				Assert.Equal(new[] { "1 02-00-00-00-00-01 ", "2 02-00-00-00-00-02 ", "3 02-00-00-00-00-1F " }, Rows(h, Torch));
				Assert.Empty(Rows(h, Found));
			}
		}

		[Fact]
		public void EscDuringTheDiscoveryHandshakeTurnsOnAutoPairing()
		{
			// The power supply first: the gas console then sends no pair datagram.
			using (var nodes = Child.Nodes($"{FL300} {FLGC} {GHMI}"))
			using (var h = new FormHost())
			{
				Discover(h);
				Assert.DoesNotContain(Rows(h, Found), r => r.EndsWith("-02"));
				h.Do(() => { Plant.Raise(h.Field<TextBox>("textBoxLog"), "OnKeyUp", new KeyEventArgs(Keys.Escape)); return 0; });
				Plant.Until(() => Rows(h, Found).Contains("1 02-00-00-00-00-01 02-00-00-00-00-02"), "the gas console paired with the power supply");
				Assert.True(MiraLio.StaticOptions.Option905);
			}
		}
	}
}
