/*
 * A single shared instance runs one remote console session on port 23 through GTelNet and keeps a
 * text log of it. ClientConnect starts the session and opens a fresh log file. Enqueue and
 * TryDequeue pass flattened single-line text between threads through a concurrent queue. WriteLine
 * appends to the log, and Close ends both the session and the file.
 */
using Grass;
using System.Collections.Concurrent;
using System.IO;
using System;

namespace SyveNia
{
    public sealed class BovineLog
    {
        /// <summary>
        /// Built once when the class is first used; the private constructor means Instance is the
        /// only object of this type.
        /// </summary>
        private static BovineLog self = new BovineLog();

        private GTelNet bfs = null;
        public bool BovineConnected = false;

        public bool IsLogging { get; set; }
        public static BovineLog Instance { get { return self; } }

        private BovineLog bLog = null;

        // Mono has no shared documents folder and returns "": the user's documents folder stands in.
        private static readonly string PlatformPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is var d && d != "" ? d : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// Resolves to, for example, the shared documents folder followed by SyveNia and then
        /// BTerm.
        /// </summary>
        private static readonly string Path = PlatformPath + System.IO.Path.DirectorySeparatorChar + "SyveNia" + System.IO.Path.DirectorySeparatorChar + "BTerm";
        public static readonly string FilePath = Path + System.IO.Path.DirectorySeparatorChar + "BCLog.txt";


        private ConcurrentQueue<string> prints = new ConcurrentQueue<string>();
        private StreamWriter sw = null;

        private BovineLog() 
        {
        }
        public bool ClientConnect(string ip, Action<string> bovineLogHandler, Action<string> fertilizerHandeler)
        {
            bool c = false;
            // A second call while connected returns false and keeps the running session. Close
            // clears the flag, and a failed connect leaves it clear and returns false.
            if (!BovineConnected)
            {
                bfs = new GTelNet();
                BovineConnected = bfs.Start(ip, 23, bovineLogHandler, fertilizerHandeler);
                // On the first connect sw is still null, so Close throws and the empty catch
                // swallows it.
                try
                {
                    sw.Close();
                }
                catch
                {
                    //NOP
                }

                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }
                // Every successful entry here overwrites BCLog.txt, so each session starts with an
                // empty log.
                sw = new StreamWriter(FilePath);
                c = BovineConnected;
            }
            return c;
        }
        public void Enqueue(string s)
        {
            // CRLF must be replaced before the lone LF. Otherwise "a\r\nb" would become "a\r b"
            // and keep its carriage return.
            s = s.Replace("\r\n", " ");
            s = s.Replace("\n", " ");
            prints.Enqueue(s);
        }

        public bool TryDequeue(out string s)
        {
            bool c = false;
            // An empty queue returns false and leaves s null.
            if (prints.TryDequeue(out s))
            {
                c = true;
            }
            return c;
        }
        public void Send(string s)
        {
            bfs?.Send(s);
        }

        public void WriteLine(string s)
        {
            // Needs a prior ClientConnect, since sw is null until then. The flush puts each line
            // on disk at once.
            sw.WriteLine(s);
            sw.Flush();
        }

        public void CloseFile()
        {
            sw.Close();
        }

        public void Close()
        {
            // bfs is null until ClientConnect has run once.
            bfs.Quit();
            CloseFile();
            BovineConnected = false;
        }
    }
}
