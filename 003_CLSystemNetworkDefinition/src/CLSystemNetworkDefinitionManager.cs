/*
 * Keeps one shared in-memory device list and moves it between an XML file under
 * RootPath/CutLinc/Discovery, a temp copy, dated copies and a backup. RootPath must be set before
 * any file call, because its setter builds both the folder and the file path. Option42Method
 * archives the main file into a dated copy and the temp file, then deletes it and clears the list.
 * The Option421–423 methods regroup the current devices, append them after what the temp file
 * holds and save the result to both files.
 */
using System;
using System.Collections.Generic; 
using System.IO;
using System.Xml.Serialization;

namespace CLSystemNetworkDefinition
{
    public static class CLSystemNetworkDefinitionManager
    {
        public static string FileName { get; set; } = "SND.xml";
        private static string rootPath = "";
        public static string RootPath
        {
            get
            {
                return rootPath;
            }
            set
            {
                rootPath = value;
                // FileName is read only here, so a later change to it has no effect until RootPath
                // is set again.
                Path = rootPath + System.IO.Path.DirectorySeparatorChar + "CutLinc" + System.IO.Path.DirectorySeparatorChar + "Discovery";
                FilePath = Path + System.IO.Path.DirectorySeparatorChar + FileName;
            }
        }
        private static string Path = "";
        private static string FilePath = "";

        public static List<CLDClientDefinition> NetworkDevices { get; set; } = new List<CLDClientDefinition>();

        /// <summary>
        /// Sets CutGroup to id on devices whose ObjectID parses as 0, 1, 2, 6 or 7, and skips
        /// non-numeric IDs. With fewer than two devices nothing changes and false is returned, so
        /// the callers skip the merge.
        /// </summary>
        private static bool ForceGroup(byte id)
        {
            if (NetworkDevices.Count >= 2)
            {

                foreach (var c in NetworkDevices)
                {
                    int num = -1;
                    if (!int.TryParse(c.ObjectID, out num))
                    {
                        num = -1;
                    }
                    if (num != -1)
                    {
                        int i = Convert.ToInt32(c.ObjectID);
                        if (i == 0 || i == 1 || i == 2 || i == 6 || i == 7)
                        {
                            c.CutGroup = string.Format("{0}", id);
                        }
                    }

                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void Option421Method()
        {
            if(ForceGroup(1))
            {
                ConcatCLDs();
            }
        }
        public static void Option422Method()
        {
            if (ForceGroup(2))
            {
                ConcatCLDs();
            }
        }
        public static void Option423Method()
        {
            if (ForceGroup(3))
            {
                ConcatCLDs();
            }
        }
        private static void ConcatCLDs()
        {
            List<CLDClientDefinition> savedClients = new List<CLDClientDefinition>();
            savedClients.AddRange(NetworkDevices);
            string currPath = FilePath;
            // Dropping the last four characters strips ".xml", so "…\SND.xml" becomes
            // "…\SNDtemp.xml". Loading that file also writes "…\SNDtemp.ini".
            FilePath = string.Format("{0}{1}", currPath.Remove(FilePath.Length - 4), "temp.xml");
            // Loading the temp file replaces NetworkDevices; the regrouped devices are appended
            // after it, so duplicates are kept. If the temp file is missing or unreadable, the list
            // is emptied first so the regrouped devices appear only once.
            if (!DeserializeCollection())
            {
                NetworkDevices.Clear();
            }
            NetworkDevices.AddRange(savedClients);
            SerializeCollection();
            // FilePath is restored before the second save, so the merged list is written to the
            // temp file and then to the main file.
            FilePath = currPath;
            SerializeCollection();
        }
        public static void Option42Method()
        {
            // If the main file is missing, the list already in memory is what gets written to the
            // dated and temp copies. If it is there but can't be read, nothing is done.
            if (!DeserializeCollection() && File.Exists(FilePath)) return;
            string currPath = FilePath;
            // The name is "…\SND" followed by month-day-year-hour-minute-second and ".xml", so two
            // archives made in the same second overwrite each other.
            FilePath = String.Format("{0}{1}.xml", currPath.Remove(FilePath.Length - 4), DateTime.Now.ToString("MM-dd-yyyy-HH-mm-ss"));
            SerializeCollection();

            FilePath = String.Format("{0}{1}", currPath.Remove(currPath.Length - 4), "temp.xml");
            SerializeCollection();
            FilePath = currPath;
            // The list is now kept only in the temp and dated copies, so the next regroup merges
            // onto this archived set.
            File.Delete(FilePath);
            NetworkDevices.Clear();
        }

        /// <summary>
        /// Returns true only when the file exists and parses; any exception is swallowed and
        /// reported as false. On success the list is replaced, not merged, and the INI file is
        /// rewritten. If the INI write fails, the list has already been replaced but false is
        /// returned.
        /// </summary>
        public static bool DeserializeCollection()
        {
            if(File.Exists(FilePath))
            { 
                try
                {
                    var ser = new XmlSerializer(typeof(List<CLDClientDefinition>));
                    FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    NetworkDevices = (List<CLDClientDefinition>)ser.Deserialize(fs);
                    fs.Close();
                    GenerateINIFile();
                    return true;
                }
                catch { }
            }
            return false;
        }

        public static void SerializeCollection()
        {
            var ser = new XmlSerializer(typeof(List<CLDClientDefinition>));
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
            // FileMode.Create overwrites any existing file at FilePath.
            FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            ser.Serialize(fs, NetworkDevices);
            fs.Close();
        }

        public static void BackupCollection()
        {
            var ser = new XmlSerializer(typeof(List<CLDClientDefinition>));
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
            // "bak" is appended to the whole path, giving "…\SND.xmlbak".
            FileStream fs = new FileStream(FilePath + "bak", FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            ser.Serialize(fs, NetworkDevices);
            fs.Close();
        }

        private static void GenerateINIFile()
        {
            if (NetworkDevices.Count > 0)
            {
                // TrimEnd drops every trailing 'x', 'm' or 'l', so "…\SND.xml" becomes "…\SND."
                // and then "…\SND.ini". An empty list writes nothing and leaves any earlier INI in
                // place.
                using (StreamWriter sw = File.CreateText(FilePath.TrimEnd("xml".ToCharArray()) + "ini"))
                {
                    sw.WriteLine("; " + FilePath);
                    sw.WriteLine("");
                    foreach (var cde in NetworkDevices)
                    {
                        // Each device gets one section; Name, DHCP, IP, SM and UsingRt are not
                        // written.
                        sw.WriteLine("[Device]");
                        sw.WriteLine("ID=" + cde.ObjectID);
                        sw.WriteLine("MAC=" + cde.MAC);
                        sw.WriteLine("IsMaster=" + cde.IsMaster);
                        sw.WriteLine("IsHMI=" + cde.IsHMI);
                        sw.WriteLine("Node=" + cde.RtNode);
                        sw.WriteLine("CutGroup=" + cde.CutGroup);
                        sw.WriteLine("");
                    }
                }
            }
        }
    }
}
