/*
 * Wraps .NET named pipes for a client that writes messages and a server that reads them. Each side
 * takes a pipe name as a char pointer or array plus a length, builds a string from it, and returns
 * 0 on success or 1 when any step throws. The client connects and then writes raw byte blocks. The
 * server waits asynchronously for one client, then a BackgroundWorker reads whole messages and
 * hands matching frames to the ProgressChanged handler. OpenPipe must come before SendMessage or
 * reading, and ClosePipe ends the session.
 */
using System;
using System.ComponentModel;
using System.IO.Pipes;
using System.Threading;

namespace NamedPipes
{
    public class PipeClientObject
    {
        /// <summary>
        /// Set by OpenPipe; until then SendMessage's access throws, and its catch turns the call
        /// into a no-op.
        /// </summary>
        NamedPipeClientStream NPCS;
        public PipeClientObject()
        {
        }
        /// <summary>
        /// Copies len chars from name to form the pipe name, so name must hold at least len chars;
        /// the single-argument constructor targets a server on the local machine.
        /// </summary>
        unsafe public uint OpenPipe(char* name, int len)
        {
            try
            {
                string str = "";

                for (int i = 0; i < len; i++)
                {
                    str += name[i].ToString();
                }
                NPCS = new NamedPipeClientStream(str);

                // Waits at most 1000 ms for a server; a timeout throws and the method returns 1.
                NPCS.Connect(1000);

                // Reads on this end return whole messages, matching the server, which is created
                // in message mode.
                NPCS.ReadMode = PipeTransmissionMode.Message;
                return 0;
            }
            catch { } return 1;
        }
        
        /// <summary>
        /// Does the same as the pointer overload, for a managed array; a len greater than
        /// name.Length throws and yields 1.
        /// </summary>
        public uint OpenPipe(char[] name, int len)
        {
            try
            {
                string str = "";

                for (int i = 0; i < len; i++)
                {
                    str += name[i].ToString();
                }
                NPCS = new NamedPipeClientStream(str);

                NPCS.Connect(1000); 

                NPCS.ReadMode = PipeTransmissionMode.Message;
                return 0;
            }
            catch { } return 1;
        }
        /// <summary>
        /// Closes only a connected stream; a stream that never connected is left as is.
        /// </summary>
        public void ClosePipe()
        {
            try
            {
                if(NPCS != null && NPCS.IsConnected)
                {
                    NPCS.Close();
                }
            }
            catch
            {
                NPCS.Dispose();
            }
        }
        /// <summary>
        /// Copies len bytes from unmanaged memory into a new array and writes it as one message;
        /// nothing is sent while the pipe is disconnected or not writable, and any exception is
        /// swallowed.
        /// </summary>
        public unsafe void SendMessage(byte* data_to_send, int len)
        {
            try
            {
                byte[] buffer = new byte[len];
                for (int i = 0; i < len; i++)
                {
                    buffer[i] = data_to_send[i];
                }
                if (NPCS.IsConnected && NPCS.CanWrite)
                {
                    NPCS.Write(buffer, 0, len);
                }
            }
            catch { }
        }
        /// <summary>
        /// Sends only the first len bytes, e.g. len 3 of a 10-byte array sends bytes 0 to 2.
        /// </summary>
        public void SendMessage(Byte[] data_to_send, int len)
        {
            try
            {
                byte[] buffer = new byte[len];
                for (int i = 0; i < len; i++)
                {
                    buffer[i] = data_to_send[i];
                }
                if (NPCS.IsConnected && NPCS.CanWrite)
                {
                    NPCS.Write(buffer, 0, len);
                }
            }
            catch { }

        }
    }
    public class PipeServerObject
    {
        /// <summary>
        /// Created by OpenPipe with room for one instance; ReadMessage and ClosePipe both use it.
        /// </summary>
        NamedPipeServerStream NPSS;
        BackgroundWorker read_thread;
        /// <summary>
        /// Raised from ProgressChanged only when the parameterless constructor wired it.
        /// </summary>
        public event DelegateMessage PipeMessage;
        public PipeServerObject()
        {
            read_thread = new BackgroundWorker();
            read_thread.WorkerSupportsCancellation = true;
            // Without a ParseMessage handler each frame reaches PipeMessage, its bytes as hex text.
            read_thread.WorkerReportsProgress = true;
            read_thread.ProgressChanged += (s, e) => PipeMessage?.Invoke(BitConverter.ToString(((SyveNia.AcmEncapsulatedData)e.UserState).Frame));
            read_thread.DoWork += new DoWorkEventHandler(ReadMessage);
        }

        /// <summary>
        /// Routes each reported frame to ParseMessage, with the AcmEncapsulatedData record as
        /// e.UserState.
        /// </summary>
        public PipeServerObject(BackgroundWorker bw, ProgressChangedEventHandler ParseMessage)
        {
            bw = new BackgroundWorker();
            read_thread = bw;
            read_thread.WorkerSupportsCancellation = true;
            read_thread.WorkerReportsProgress = true;
            read_thread.ProgressChanged += new ProgressChangedEventHandler(ParseMessage);
            read_thread.DoWork += new DoWorkEventHandler(ReadMessage);
        }
        unsafe public uint OpenPipe(char* name, int len)
        {
            try
            {
                string str = "";

                for(int i = 0; i < len; i++)
                {
                    str += name[i].ToString();
                }
                NPSS = new NamedPipeServerStream(str, PipeDirection.InOut, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
                // Returns at once; the connection is finished in ConnectionComplete, which starts
                // the reader.
                NPSS.BeginWaitForConnection(new AsyncCallback(ConnectionComplete), NPSS);
                return 0;
            }
            catch { } return 1;
        }
        public uint OpenPipe(char[] name, int len)
        {
            try
            {
                string str = "";

                for (int i = 0; i < len; i++)
                {
                    str += name[i].ToString();
                }
                NPSS = new NamedPipeServerStream(str, PipeDirection.InOut, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
                NPSS.BeginWaitForConnection(new AsyncCallback(ConnectionComplete), NPSS);
                return 0;
            }
            catch { } return 1;
        }
        /// <summary>
        /// The order matters. Cancellation is requested first, and Disconnect makes a blocked Read
        /// return or throw. The stream is closed only after the worker has stopped. When no client
        /// is connected, only the stream is closed.
        /// </summary>
        public void ClosePipe()
        {
            try
            {
                if (NPSS != null)
                {
                    if (NPSS.IsConnected)
                    {
                        read_thread.CancelAsync();
                        NPSS.Disconnect();
                        while (read_thread.IsBusy) Thread.Sleep(1);
                    }
                    NPSS.Close();
                    NPSS.Dispose();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs when the wait ends; EndWaitForConnection throws if the wait failed or the pipe was
        /// closed, and the catch then leaves the worker unstarted.
        /// </summary>
        private void ConnectionComplete(IAsyncResult iar) 
        {
            try
            {
                NamedPipeServerStream pipe = (NamedPipeServerStream)iar.AsyncState;
                pipe.EndWaitForConnection(iar);
                // Kick off read for connection
                read_thread.RunWorkerAsync();
                return;
            }
            catch { }
        }
        /// <summary>
        /// Reads one message per pass into a 20-byte buffer, doubled while a longer message comes
        /// in, and keeps going until cancellation or
        /// until the client disconnects.
        /// Read errors are swallowed.
        /// </summary>
        public void ReadMessage(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            byte[] buff = new byte[20];
            int len = 0;
            SyveNia.AcmEncapsulatedData ms = new SyveNia.AcmEncapsulatedData();

            while (worker.CancellationPending == false && NPSS.IsConnected)
            {
                try
                {
                    // A fresh buffer and record for each message keep earlier bytes out of a
                    // shorter frame; header bytes never read stay zero.
                    ms = new SyveNia.AcmEncapsulatedData();
                    buff = new byte[20];
                    len = 0;
                    buff[0] = 0;
                    do
                    {
                        // Grows only when full: a 50-byte message reads 20 bytes, doubles to 40,
                        // reads 20, doubles to 80, then reads the last 10, ending with len 50.
                        if (len == buff.Length)
                            Array.Resize(ref buff, buff.Length * 2);
                        len += NPSS.Read(buff, len, buff.Length - len);
                    }
                    while (!NPSS.IsMessageComplete && worker.CancellationPending == false);
                    // Only frames whose first byte is 0xAA are reported; all others are dropped.
                    if (buff[0] == 0xAA)
                    {
                        // Big-endian: bytes 0x01 and 0x02 at offsets 4 and 5 give Data 258.
                        ms.Data = (ushort)((buff[4] << 8));
                        ms.Data += (ushort)(buff[5]);
                        ms.MessageID = (SyveNia.AcmMessageEnum)buff[3];
                        ms.From = buff[2];
                        ms.Frame = new byte[len];
                        // Frame keeps exactly len bytes, not the spare buffer space.
                        for (int i = 0; i < len; i++) ms.Frame[i] = (byte)buff[i];
                        ms.Node = 1;
                        ms.TimeStamp = DateTime.Now;
                        // Passes the record to ProgressChanged as UserState; a new one is built on
                        // the next pass, so handlers may keep it.
                        worker.ReportProgress(1, ms);
                    }
                }
                catch (System.Exception) {  }
            }
        }
    }    
}
