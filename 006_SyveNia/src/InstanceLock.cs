using System;
using System.Collections.Generic;
using System.IO;

namespace SyveNia
{
    /// <summary>
    /// Under Mono a named Mutex is known only inside its own process, so it cannot tell that another
    /// copy is running. There a lock on a file named after the mutex in the temp folder is held for
    /// the life of the process instead; on Windows the Mutex does the job and Claim always succeeds.
    /// </summary>
    public static class InstanceLock
    {
        private static readonly Dictionary<string, FileStream> held = new Dictionary<string, FileStream>();

        /// <summary>
        /// False when another process holds the name.
        /// </summary>
        public static bool Claim(string name)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) return true;
            lock (held)
            {
                if (held.ContainsKey(name)) return true;
                FileStream file = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    file.Lock(0, 1);
                }
                catch (IOException)
                {
                    file.Dispose();
                    return false;
                }
                held.Add(name, file);
                return true;
            }
        }

        /// <summary>
        /// Lets the name go before the process ends, e.g. when it restarts itself.
        /// </summary>
        public static void Release(string name)
        {
            lock (held)
            {
                if (held.TryGetValue(name, out FileStream file))
                {
                    file.Dispose();
                    held.Remove(name);
                }
            }
        }
    }
}
