// Stand-in for BVHCServerLib.CNCbvhc, the Burny CNC's serial link server (a COM class) to the
// SmartHC height control. It opens no serial port: it records every command 50 sent, prints it,
// holds the last value of each command and answers GetActiveNodeMask from what it holds.
using System;
using System.Collections.Generic;

namespace BVHCServerLib
{
    public class CNCbvhc
    {
        /// <summary>
        /// One command 50 as SendCmd50 received it.
        /// </summary>
        public class Cmd50
        {
            public int Token;
            public int Node;
            public int Command;
            public float Value;
        }

        private readonly object sync = new object();
        private readonly List<Cmd50> sent = new List<Cmd50>();
        private readonly Dictionary<int, float> values = new Dictionary<int, float>();
        private int activeNodeMask = 0;

        /// <summary>
        /// A copy of every command sent so far, oldest first.
        /// </summary>
        public List<Cmd50> Sent
        {
            get { lock (sync) { return new List<Cmd50>(sent); } }
        }

        public bool Connected { get; private set; }

        /// <summary>
        /// The last value sent for a command, or NaN when none was sent.
        /// </summary>
        public float ValueOf(int command)
        {
            lock (sync) { return values.ContainsKey(command) ? values[command] : float.NaN; }
        }

        /// <summary>
        /// Any named port gives token 0; an empty name gives -1, no link.
        /// </summary>
        public void InitSerialPort(string port, int portIndex, int baud, int parity, int dataBits, int stopBits, ref int token)
        {
            token = string.IsNullOrEmpty(port) ? -1 : 0;
            Connected = token >= 0;
            Console.WriteLine("CNCbvhc> InitSerialPort {0} baud code {1}, token {2}", port, baud, token);
        }

        public void SetMasterLink(int token, int master, int enable, int node, int mode)
        {
        }

        public void GetActiveNodeMask(int token, out int mask)
        {
            mask = activeNodeMask;
        }

        public void SetActiveNodeMask(int token, int mask)
        {
            activeNodeMask = mask;
        }

        /// <summary>
        /// ret 0 and err 0 report the command taken.
        /// </summary>
        public void SendCmd50(int token, int node, int command, float value, out int ret, out int err)
        {
            lock (sync)
            {
                sent.Add(new Cmd50() { Token = token, Node = node, Command = command, Value = value });
                values[command] = value;
            }
            ret = 0;
            err = 0;
            Console.WriteLine("CNCbvhc> SendCmd50 {0} = {1}", command, value);
        }

        public void Disconnect(int token)
        {
            Connected = false;
            Console.WriteLine("CNCbvhc> Disconnect token {0}", token);
        }
    }
}
