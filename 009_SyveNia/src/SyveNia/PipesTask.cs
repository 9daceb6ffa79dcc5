/*
 * Receives ACM frames from a client over a named pipe and queues them for other code. OpenPipe
 * creates a single-instance server and waits asynchronously for a client. When one connects,
 * ConnectionComplete starts the reader task, which reads one frame at a time and decodes frames
 * whose first byte is 170 into AcmEncapsulatedData. Decoded frames go on the static InputQueue,
 * and the trigger given to the constructor is then called. AddToINcommingQueue feeds the same
 * queue and trigger from outside the pipe.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace SyveNia
{
    public class PipesTask
    {
        private CancellationTokenSource localTokenSource;
        private CancellationToken ct;
        private NamedPipeServerStream NPSS;
        private Task Daemon = null;
        /// <summary>
        /// Static, so all instances share one trigger; the last constructor call given a non-null
        /// action replaces it.
        /// </summary>
        private static Action NewDataTrigger = () => { };
        public static ConcurrentQueue<AcmEncapsulatedData> InputQueue { get; set; }
            = new ConcurrentQueue<AcmEncapsulatedData>();
        public PipesTask(Action trigger)
        {
            if (trigger != null)
                NewDataTrigger = trigger;

            // Created but not started; ConnectionComplete starts it once a client has connected.
            Daemon = new Task(DaemonMethod);

            localTokenSource = new CancellationTokenSource();
            ct = localTokenSource.Token;
        }

        private void ConnectionComplete(IAsyncResult iar)
        {
            try
            {
                NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;

                // Completes the asynchronous wait; if it throws, the catch swallows the error and
                // the reader task never starts.
                pipeServer.EndWaitForConnection(iar);

                Daemon.Start();
            }
            catch { }
        }

        /// <summary>
        /// Builds the pipe name from the first len characters of name. Returns 0 once the wait for
        /// a client has begun, or 1 if creating the server throws.
        /// </summary>
        public uint OpenPipe(char[] name, int len)
        {
            try
            {
                string strName = "";
                for (int i = 0; i < len; i++)
                {
                    strName += name[i].ToString();
                }

                // One server instance in message mode, so IsMessageComplete marks where each frame
                // ends.
                // Mono on Linux has no message mode, so there the pipe is a byte stream.
                NPSS = new NamedPipeServerStream(strName, PipeDirection.InOut, 1, Environment.OSVersion.Platform == PlatformID.Unix ? PipeTransmissionMode.Byte : PipeTransmissionMode.Message, PipeOptions.Asynchronous);
                NPSS.BeginWaitForConnection(new AsyncCallback(ConnectionComplete), NPSS);

                return 0;
            }
            catch { return 1;}

        }

        /// <summary>
        /// Lets code outside the pipe inject a message so consumers see it exactly like a received
        /// frame.
        /// </summary>
        public static void AddToINcommingQueue(AcmEncapsulatedData rdo)
        {
            InputQueue.Enqueue(rdo);
            NewDataTrigger?.Invoke();
        }

        private async void DaemonMethod()
        {
            await Task.Delay(1);

            byte[] buff = new byte[20];
            int bytes_read = 0;

            AcmEncapsulatedData rdo = new AcmEncapsulatedData();

            bool moreToDo = true;

            while (moreToDo)
            {
                if (ct.IsCancellationRequested == true)
                {
                    break;
                }
                try
                {
                    rdo = new AcmEncapsulatedData();
                    buff = new byte[20];
                    bytes_read = 0;
                    buff[0] = 0;
                    do
                    {
                        // Without message mode (Mono on Linux) a frame is the six bytes parsed below.
                        if (NPSS.ReadMode == PipeTransmissionMode.Message)
                        {
                            if (bytes_read == buff.Length)
                                Array.Resize(ref buff, buff.Length * 2);
                            // The buffer doubles whenever it is full before the message ends; a
                            // 30-byte message fills 20 bytes, grows the buffer to 40, then reads
                            // the last 10.
                            bytes_read += NPSS.Read(buff, bytes_read, buff.Length - bytes_read);
                        }
                        else
                            bytes_read += NPSS.Read(buff, bytes_read, 6 - bytes_read);
                    } while ((NPSS.ReadMode == PipeTransmissionMode.Message ? NPSS.IsMessageComplete == false : bytes_read % 6 != 0) && ct.IsCancellationRequested == false);

                    // A read of nothing means the client has closed its end.
                    if (bytes_read == 0)
                        break;

                    // Frames whose first byte is not 170 are read and then dropped without being
                    // queued.
                    if (buff[0] == 170)
                    {
                        // Bytes 4 and 5 form a big-endian word: 0x01, 0x2C gives 300.
                        rdo.Data = (ushort)(buff[4] << 8); rdo.Data += buff[5];
                        rdo.MessageID = (AcmMessageEnum)buff[3];
                        rdo.From = buff[2];
                        rdo.Frame = new byte[bytes_read];
                        for (int i = 0; i < bytes_read; i++)
                        {
                            rdo.Frame[i] = buff[i];
                        }
                        // Node is fixed at 1 for every frame read from this pipe.
                        rdo.Node = 1;
                        rdo.TimeStamp = DateTime.Now;

                        InputQueue.Enqueue(rdo);
                        NewDataTrigger?.Invoke();
                    }

                }
                catch (Exception) { moreToDo = false; }
            }
        }
    }
}
