using BurnyStubs;
using GarlaZa;
using SyveNia;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RallaVel.Tests
{
    /// <summary>
    /// The plant in the plant network (the network server as CLFServer starts it, with an SND naming a
    /// gas console, a power supply and this HMI, and the stand-in devices of stubs/DeviceNodes), and
    /// RallaVel started once for the test run as its Main joins it: Form1 hosted by
    /// CLClientEmbeddedHmi on its own UI thread (the single-instance lock is left to SyveNia's
    /// tests). The CNC's end of the ACM pipe is connected for the whole run.
    /// </summary>
    public sealed class RunningRallaVel : IDisposable
    {
        readonly Process server, devices;
        readonly List<string> deviceLog = new List<string>();
        readonly Thread ui;
        public Form1 Form { get; private set; }
        public CLClientEmbeddedHmi Host { get; private set; }
        public AcmPipeSender Cnc { get; private set; }

        public RunningRallaVel()
        {
            // The HMIs (SyveNia, RallaVel, SeltaLia) share one single-instance name across
            // processes, and their tests the plant: wait until no other test process runs one.
            if (!SpinWait.SpinUntil(() => InstanceLock.Claim(Form1.TITLE), 300000)) throw new TimeoutException("another HMI keeps running");

            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            string config = Path.GetFileName(Path.GetDirectoryName(bin));
            string repo = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", ".."));
            // The server loads its network definition from its documents folder ($HOME under Mono).
            string home = Path.Combine(Path.GetTempPath(), "rallavel-tests-home");
            Directory.CreateDirectory(Path.Combine(home, "CutLinc", "Discovery"));
            string ip = new CLNetworkHelper().GetAdapterIP("CutLinc");
            string hmiMac = string.Join("-", new CLNetworkHelper().GetLocalMac("CutLinc").Select(b => b.ToString("X2")));
            File.WriteAllText(Path.Combine(home, "CutLinc", "Discovery", "SND.xml"), "<?xml version=\"1.0\"?><ArrayOfCLDClientDefinition>" +
                Node(ip, "FLGC", 1, "02-00-00-00-00-01", 1) + Node(ip, "FL300", 2, "02-00-00-00-00-02", 2) + Node(ip, "GHMI", 3, hmiMac, 31) + "</ArrayOfCLDClientDefinition>");
            server = Start(Path.Combine(repo, "007_CLFServer", "bin", config, "net48", "CLFServer.exe"), "", home, false);
            devices = Start(Path.Combine(bin, "DeviceNodes.exe"), "FLGC 02:00:00:00:00:01 1 FL300 02:00:00:00:00:02 2", home, true);
            devices.OutputDataReceived += (s, e) => DeviceLine(e.Data);
            devices.BeginOutputReadLine();

            ui = new Thread(() =>
            {
                Form1 mainScreen = new Form1();
                Host = new CLClientEmbeddedHmi(mainScreen);
                mainScreen.Host = Host;
                Form = mainScreen;
                Application.Run(mainScreen);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            bool up = SpinWait.SpinUntil(() => Form != null && Form.Visible && Host.Burny != null, 60000);
            if (!up) throw new TimeoutException("RallaVel did not start");
            // The links come up on their own threads half a second after the start.
            SpinWait.SpinUntil(() => BurnyApi.BILToken >= 0 && BurnyApi.BILToken2 >= 0, 10000);
            Cnc = new AcmPipeSender(BurnyAcmHandler.ACM_PIPE_NAME, 5000);
            SpinWait.SpinUntil(() => Host.VM.BusMode == "3", 60000);
        }

        static Process Start(string exe, string args, string home, bool talk)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", $"\"{exe}\" {args}") { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardInput = talk, RedirectStandardOutput = talk };
            psi.EnvironmentVariables["HOME"] = home;
            return Process.Start(psi);
        }

        static string Node(string ip, string name, int obj, string mac, int node) => $"<CLDClientDefinition><Name>{name}</Name><ObjectID>{obj}</ObjectID><MAC>{mac}</MAC><DHCP>False</DHCP><IP>{ip}</IP>" +
            $"<SM>255.255.255.0</SM><UsingRt>false</UsingRt><RtNode>{node}</RtNode><CutGroup>0</CutGroup><IsMaster>false</IsMaster><IsHMI>{(obj == 3 ? "true" : "false")}</IsHMI></CLDClientDefinition>";

        /// <summary>
        /// A stand-in gas console ends each purge step it is given by reporting purge time 0, as
        /// the gas console does when the step has run.
        /// </summary>
        void DeviceLine(string line)
        {
            if (line == null) return;
            lock (deviceLog) deviceLog.Add(line);
            if (line.Contains("FLGC node 1: write applied: PurgeTime_U32 = ") && !line.EndsWith(" = 0"))
                new Thread(() => { Thread.Sleep(1500); Device("write 1 1 PurgeTime 0"); }).Start();
        }

        public int DeviceMark { get { lock (deviceLog) return deviceLog.Count; } }

        /// <summary>
        /// A command to the stand-in devices: "write FROM TO FIELD VALUE" (FROM = TO sets a device's own value).
        /// </summary>
        public void Device(string command)
        {
            lock (devices) devices.StandardInput.WriteLine(command);
        }

        /// <summary>
        /// True once a stand-in device has logged a line that passes the test, after the mark.
        /// </summary>
        public bool DeviceShows(int mark, Func<string, bool> test, int timeout)
        {
            return SpinWait.SpinUntil(() => { lock (deviceLog) return deviceLog.Skip(mark).Any(test); }, timeout);
        }

        public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public void Ui(Action a) { Form.Invoke(a); }

        /// <summary>
        /// The HMI's event log, where the host and BurnyApi write.
        /// </summary>
        public string Log
        {
            get
            {
                TextBox log = (TextBox)typeof(Form1).GetField("textBoxEventLog", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
                return Ui(() => log.Text);
            }
        }

        public bool LogShows(string text, int timeout)
        {
            return SpinWait.SpinUntil(() => { Thread.Sleep(50); return Log.Contains(text); }, timeout);
        }

        public void Dispose()
        {
            Ui(() => Form.Close());
            ui.Join(10000);
            Cnc.Dispose();
            devices.Kill();
            server.Kill();
        }
    }

    [CollectionDefinition("RallaVel")]
    public class RallaVelCollection : ICollectionFixture<RunningRallaVel>
    {
    }
}
