using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GarlaZa
{ 
    public class CutLincListener
    {
        private Action<String> log;
        private Thread listenerThread;
        private TcpListener listener;

        private bool stopping = false;
        private readonly Object stoplock = new Object();

        private Action<TcpClient> ReceivedConnectionAction;
     
        /// <summary>
        /// Create a new GarlaZa Listener Instance
        /// which waits for new connections on a background
        /// thread and calls ReceivedConnectionAction when one is received.
        /// </summary>
        public CutLincListener(Action<String> listenLog)
        {
            log = listenLog;  
        }

        ~CutLincListener()
        {
            Stop();
        }

        /// <summary>
        /// This thread is meant to run in the background forever.
        /// Stopping it immediately will cause there to be no
        /// listener active.
        /// </summary>
        /// <param name="obj">String "IP:Port" to start listener on </param>
        private void Listen(object obj) 
        {
            try
            {
                String[] token = ((String)obj).Split(new string[] { ":" , "."}, StringSplitOptions.None);
                var ipend = new IPEndPoint(new IPAddress(new byte[] { Convert.ToByte(token[0]), Convert.ToByte(token[1]), Convert.ToByte(token[2]), Convert.ToByte(token[3]) }), Convert.ToInt32(token[4]));
                listener = new TcpListener(ipend);

                listener.Start();

                while (!stopping)
                {
                    // Blocks until a client connects. Stop ends the wait by stopping the listener,
                    // which makes this call throw.
                    TcpClient client = listener.AcceptTcpClient();
                    ReceivedConnectionAction?.Invoke(client);
                }
            }
            catch (Exception e)
            {
                // Set by Stop, so the exception caused by shutdown ends the thread quietly.
                if (stopping)
                    return;

                // Any other failure is logged, and after 5 s the whole process exits with code 5.
                log(e.ToString());
                Thread.Sleep(5000);
                int exitCode = 5;

                Environment.ExitCode = exitCode;
                Environment.Exit(exitCode);
            }
        }


        /// <summary>
        /// assign a callback for when a connection is accepted.
        /// </summary>
        /// <param name="ConnectionAccepted"></param>
        /// <returns></returns>
        public bool RegisterConnectionAction(Action<System.Net.Sockets.TcpClient> ConnectionAccepted)
        {
            // Only the first callback is kept. Later calls return false and leave it in place.
            if (null == ReceivedConnectionAction)
            {
                this.ReceivedConnectionAction = ConnectionAccepted;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///  Start the background listenner.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        public void Start(string address, int port)
        {
            // Start does nothing while a listener thread exists. Stop clears the thread so Start
            // can run again.
            if (listenerThread == null)
            {
                stopping = false;
                    listenerThread = new Thread(Listen);
                    listenerThread.Start((address + ":" + port));
                    listenerThread.IsBackground = true;   
            }
            else
            {
                // Already Listening
            }
        }

        public void Stop()
        {
            lock (stoplock) 
            { 
                // Set before listener.Stop, so the resulting accept exception is read as shutdown.
                stopping = true;

                if (listener != null)
                    listener.Stop();

                // Waits up to 1 s for the listener thread to end.
                if (listenerThread != null)
                        if (!listenerThread.Join(1000))
                            listenerThread?.Abort();


                listenerThread = null;
            }
        }
    }
}
