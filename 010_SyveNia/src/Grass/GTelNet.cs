/*
 * Keeps one TCP connection and moves text over it with two polling background tasks. Send queues
 * newline-terminated strings, and SendTask writes them as ASCII. RecvTask reads one byte at a
 * time, echoes each byte to the console and hands every completed line to the Fertilizer callback.
 * Send does nothing until Start has created the queue. Quit queues a final "quit", waits a second,
 * closes the socket and stops both loops through the shared token.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace Grass
{
    public class GTelNet
    {
        // This is a single connection Telnet client box.

        Task sendTask = null;
        Task recvTask = null;

        TcpClient client = null;
        CancellationTokenSource cts = new CancellationTokenSource();
        CancellationToken ct = default(CancellationToken);
        ConcurrentQueue<string> outQueue = null;
        ConcurrentQueue<string> inQueue = null;

        Action<string> ErrorLog = null;
        Action<string> Fertilizer = null;

        public bool Start(string IP, int port, Action<string> errorLog, Action<string> fertilizer)
        {
            try
            {
                ErrorLog = errorLog;
                Fertilizer = fertilizer;

                // Connects synchronously; a refused or unreachable host ends up in the catch, is
                // logged through ErrorLog and returns false.
                client = new TcpClient(IP, port);

                ct = cts.Token;
                // The token passed to Task.Run only stops a task that has not started yet; running
                // loops end by testing ct themselves. SendTask may run before outQueue is
                // assigned, and its null-conditional dequeue treats that as an empty queue.
                recvTask = Task.Run(() => RecvTask(client), ct);
                sendTask = Task.Run(() => SendTask(client), ct);
                inQueue = new ConcurrentQueue<string>();
                outQueue = new ConcurrentQueue<string>();

                ErrorLog("Utterly Springtime!");
                return true;
            }
            catch (Exception)
            {
                ErrorLog?.Invoke("Short season!");
            }
            return false;
        }
        public void Quit()
        {
            outQueue?.Enqueue("quit");
            ErrorLog?.Invoke("Fall, Bailing Time!");
            // The pause gives SendTask time to write the queued "quit" before Close. That text
            // bypasses Send, so it gets no newline.
            Thread.Sleep(1000);
            client?.Close();  
            cts?.Cancel();
        }

        public void Send(string msg)
        {
            // For example, Send("status") queues "status\n".
            var m = string.Format("{0}\n", msg);
            outQueue?.Enqueue(m);                        
        }

        private void SendTask(TcpClient client)
        {
            string s = "";
            NetworkStream n = client.GetStream();
            while (!ct.IsCancellationRequested)
            {
                if (outQueue?.TryDequeue(out s) ?? false)
                {
                    // ASCII encoding turns any non-ASCII character into '?'.
                    var send = Encoding.ASCII.GetBytes(s);
                    n.Write(send, 0, send.Length);
                }
                // The short sleep keeps the loop from spinning while the queue is empty.
                Thread.Sleep(1);
            }
        }

        private void RecvTask(TcpClient client)
        {            
            string line = "";
            NetworkStream n = client.GetStream();
            var receive_buffer = new byte[1];            
            while (!ct.IsCancellationRequested)
            {
                // Reading only when bytes are Available keeps Read from blocking, so the loop
                // still sees cancellation.
                if (client.Available > 0)
                {
                    var bytesRead = n.Read(receive_buffer, 0, 1);
                    var dat = string.Copy(Encoding.ASCII.GetString(receive_buffer, 0, bytesRead));
                    Console.Write (dat);
                    line += dat;
                    // The line passed on keeps its "\n" and any "\r" before it, for example
                    // "OK\r\n".
                    if (dat.Equals("\n"))
                    {
                        Fertilizer?.Invoke(line);
                        line = "";
                    }                    
                }
                else {
                    Thread.Sleep(1);
                }
            }
        }
    }
}
