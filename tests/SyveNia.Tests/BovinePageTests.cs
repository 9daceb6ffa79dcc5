/*
 * Drives the BovineGrassNet page's terminal through the fixture's Field, Call, Ui and Until
 * helpers. A TcpListener on loopback port 23 plays the telnet peer. The peer reads what the HMI
 * sends and writes replies back, and the test then checks both the terminal box and BovineLog's
 * file and connection flag.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace SyveNia.Tests
{
    /// <summary>
    /// The BovineGrassNet page's telnet terminal, against a peer listening on this machine's telnet port.
    /// </summary>
    [Collection("HMI")]
    public class BovinePageTests
    {
        readonly RunningHmi hmi;
        public BovinePageTests(RunningHmi hmi) { this.hmi = hmi; }

        string Terminal() { return hmi.Ui(() => hmi.Field<TextBox>("textBoxBovineTerminal").Text); }

        void Connect(string ip)
        {
            // The terminal is cleared along with setting the address, so the later checks only see
            // text written after this connect.
            hmi.Ui(() => { hmi.Field<TextBox>("textBoxIP").Text = ip; hmi.Field<TextBox>("textBoxBovineTerminal").Clear(); });
            hmi.Call("buttonBovineConnect_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void TerminalSendsCommandsShowsAndLogsRepliesAndQuits()
        {
            TcpListener peer = new TcpListener(IPAddress.Loopback, 23);
            peer.Start();
            try
            {
                // Logging is switched on before connecting so the reply lands in
                // BovineLog.FilePath. The finally block clicks the same button again, so each run
                // clicks it twice whatever the outcome.
                hmi.Call("buttonBovineLog_Click", null, EventArgs.Empty);
                Connect("127.0.0.1");
                using (TcpClient c = peer.AcceptTcpClient())
                {
                    c.ReceiveTimeout = 10000;
                    StreamReader r = new StreamReader(c.GetStream());
                    hmi.Ui(() => hmi.Field<TextBox>("textBoxBovineCommand").Text = "status");
                    hmi.Call("textBoxBovineCommand_KeyDown", null, new KeyEventArgs(Keys.Enter));
                    Assert.Equal("status", r.ReadLine());
                    byte[] reply = System.Text.Encoding.ASCII.GetBytes("ready\r\n");
                    c.GetStream().Write(reply, 0, reply.Length);
                    Assert.True(hmi.Until(() => Terminal().Contains("ready")), Terminal());
                    hmi.Call("buttonBovineQuit_Click", null, EventArgs.Empty);
                    // ReadToEnd returns only once the HMI closes the connection, so this checks
                    // that Quit sends "quit" with no line end and then disconnects. The 10 s
                    // ReceiveTimeout bounds the wait.
                    Assert.Equal("quit", r.ReadToEnd());
                }
                Assert.StartsWith("Utterly Springtime!", Terminal());
                Assert.Contains("ready", File.ReadAllText(BovineLog.FilePath));
            }
            finally
            {
                hmi.Call("buttonBovineLog_Click", null, EventArgs.Empty);
                peer.Stop();
            }
        }

        [Fact]
        public void BadAddressReportsTheFailure()
        {
            // 300 is over 255, so this is not a valid IPv4 address. The connect must fail, leaving
            // BovineConnected false both before and after Quit.
            Connect("10.77.0.300");
            Assert.True(hmi.Until(() => Terminal().Contains("Short season!")), Terminal());
            Assert.False(BovineLog.Instance.BovineConnected);
            hmi.Call("buttonBovineQuit_Click", null, EventArgs.Empty);
            Assert.False(BovineLog.Instance.BovineConnected);
        }
    }
}
