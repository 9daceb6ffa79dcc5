// Stand-in for BILSERIALSVRLib.CNCinner, the Burny CNC's serial link server (a COM class) that
// carries requests to the INOVA height control. It opens no serial port: it records every request
// sent, prints it, and answers ReadRequest and GetActiveNodeMask from what it holds.
using System;
using System.Collections.Generic;

namespace BILSERIALSVRLib
{
    public class CNCinner
    {
        /// <summary>
        /// One request as SendRequest received it.
        /// </summary>
        public class Request
        {
            public int Token;
            public int MessageType;
            public int Index;
            public int Value;
        }

        private readonly object sync = new object();
        private readonly List<Request> sent = new List<Request>();
        private int port = -1;
        private int activeNodeMask = 0;

        /// <summary>
        /// A copy of every request sent so far, oldest first.
        /// </summary>
        public List<Request> Sent
        {
            get { lock (sync) { return new List<Request>(sent); } }
        }

        public bool Connected { get; private set; }

        /// <summary>
        /// The token is the port number; a port below 1 gives -1, no link.
        /// </summary>
        public void InitSerialPort(int portNumber, int baud, int parity, int dataBits, int stopBits, out int token)
        {
            port = portNumber;
            token = portNumber >= 1 ? portNumber : -1;
            Connected = token >= 0;
            Console.WriteLine("CNCinner> InitSerialPort COM{0} {1} baud, token {2}", portNumber, baud, token);
        }

        public void SetEmulatedPort(int token, int mode)
        {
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
        /// success 1 means queued; ReadRequest then reports it done.
        /// </summary>
        public void SendRequest(int token, int messageType, int index, int value, out int requestID, out int success)
        {
            lock (sync)
            {
                sent.Add(new Request() { Token = token, MessageType = messageType, Index = index, Value = value });
                requestID = sent.Count - 1;
            }
            success = 1;
            Console.WriteLine("CNCinner> SendRequest {0} = {1}", messageType, value);
        }

        /// <summary>
        /// A held request reads back with success 0 (done); an unknown id gives -1.
        /// </summary>
        public void ReadRequest(int token, int requestID, out int messageType, out int address, out int index, out int asType, out int success)
        {
            lock (sync)
            {
                if (requestID >= 0 && requestID < sent.Count)
                {
                    messageType = sent[requestID].MessageType;
                    address = port;
                    index = sent[requestID].Index;
                    asType = 0;
                    success = 0;
                }
                else
                {
                    messageType = -1;
                    address = -1;
                    index = -1;
                    asType = -1;
                    success = -1;
                }
            }
        }

        public void Disconnect(int token)
        {
            Connected = false;
            Console.WriteLine("CNCinner> Disconnect token {0}", token);
        }
    }
}
