using System;
using System.IO;
using System.Linq;

namespace SyveNia
{
    /// <summary>
    /// Reads the Burny CNC's INI files line by line. A missing file or line gives String.Empty,
    /// except ValueFromLineContaining, which throws when the file cannot be read.
    /// </summary>
    public static class BurnyINIReader
    {
        /// <summary>
        /// The line offset lines below the one equal to key, e.g. 1 for the first line of a
        /// section: "[BURNY_IL_PORT]" followed by "Port=1" gives "Port=1".
        /// </summary>
        public static string ReadLineFromKey(string key, string file, int offset)
        {
            try
            {
                string[] lines = File.ReadAllLines(file);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Trim() == key)
                    {
                        if (i + offset < lines.Length) return lines[i + offset];
                        break;
                    }
                }
            }
            catch { }
            return String.Empty;
        }

        /// <summary>
        /// The part at index after splitting on separators, trimmed: "Port=1" with '=' and 1 gives
        /// "1".
        /// </summary>
        public static string ReadValueFromLine(string line, char[] separators, int index)
        {
            string[] parts = line.Split(separators);
            if (index < parts.Length) return parts[index].Trim();
            return String.Empty;
        }

        /// <summary>
        /// The value of the first line that contains text, as ReadValueFromLine gives it.
        /// </summary>
        public static string ValueFromLineContaining(string file, string text, char[] separators, int index)
        {
            string line = File.ReadAllLines(file).FirstOrDefault(l => l.Contains(text));
            if (line == null) return String.Empty;
            return ReadValueFromLine(line, separators, index);
        }
    }
}
