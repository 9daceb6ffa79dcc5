using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace GarlaZa
{
    public class CutLincListener
    {
        private TcpListener listener; // the listener object, receives connections


        private Action<string> log = null;
        private Thread listenerThread = null; // the thread on which we are listening
        private object stoplock = new object();      // lock on attempts to either start or stop listening
        private bool stopping = false; // are we currently stopping?
        private Action<TcpClient> ReceivedConnectionAction = null; // called with the TcpClient connection.


        public CutLincListener(Action<String> listenLog)
        {
            log = listenLog;
        }

        ~CutLincListener()
        {
            Stop();
        }

        

        private void Listen(Object obj)
        {
            try
            {
                string[] addrAndPort = ((string)obj).Split(new string[] { ":", "." }, StringSplitOptions.None);
                byte[] addrbytes = new byte[4] {
                    Convert.ToByte(addrAndPort[0]),
                    Convert.ToByte(addrAndPort[1]),
                    Convert.ToByte(addrAndPort[2]),
                    Convert.ToByte(addrAndPort[3])
                };


                IPAddress ipaddr = new IPAddress(addrbytes);
                IPEndPoint ipep = new IPEndPoint(ipaddr, Convert.ToInt32(addrAndPort[4]));

                listener = new TcpListener(ipep);
                listener.Start();

                while (!stopping)
                {
                    // This blocks, so the stopping flag is only checked again after a connection
                    // arrives.
                    TcpClient s = listener.AcceptTcpClient();
                    // The handler runs on the listening thread, so no further connection is
                    // accepted until it returns.
                    ReceivedConnectionAction?.Invoke(s);
                }
            }
            catch (Exception ne)
            {
                // Set by Stop, so the exception caused by its own close or abort ends the thread quietly.
                if (stopping)
                    return;
                log(ne.ToString());
                Thread.Sleep(5000);
                Environment.ExitCode = 5; Environment.Exit(5);
            }
        }

        // we only support a single callback, but check to make sure there isn't one already created before we create.

        public bool RegisterConnectionAction(Action<TcpClient> ConnectionAccepted)
        {
            // Only the first handler is kept; later registrations return false.
            if (ReceivedConnectionAction == null)
            {
                ReceivedConnectionAction += ConnectionAccepted;
                return true;
            }
            return false;
        }


        public void Start(string address, int port)
        {
            // A call while a thread exists is ignored; Stop clears it so Start can run again.
            if (listenerThread == null)
            {
                stopping = false;
                listenerThread = new Thread(Listen);
                listenerThread.Start(address + ":" + port);
                listenerThread.IsBackground = true;
            }
        }


        public void Stop()
        {
            lock (stoplock)
            {

                stopping = true;
                listener?.Stop();
                if (listenerThread?.Join(1000) == false) listenerThread?.Abort();

            }

            listenerThread = null;
        }
    }

}
