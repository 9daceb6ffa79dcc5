/*
 * Keeps an in-memory list of network device definitions and saves it to, or loads it from, an XML
 * file in a folder built from RootPath. Each successful load also writes a matching INI file.
 * RootPath must be set before any file call, because its setter is the only place the folder and
 * file paths are computed. The group options rewrite the cut group of selected devices, merge the
 * list with the temp file's contents and save the result to both files. Option42Method archives
 * the main file to a time-stamped copy and to the temp file, then deletes it and clears the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CLSystemNetworkDefinition
{
    //Defines a network device of the IxriVo system
    [Serializable]
    public class CLDClientDefinition
    {
        /// <summary>
        /// Every value is stored as a string, flags and numbers included. ForceGroup parses
        /// ObjectID as an integer and writes CutGroup. The INI output carries only ObjectID, MAC,
        /// IsMaster, IsHMI, RtNode and CutGroup.
        /// </summary>
        public string Name = "Slave";
        public string ObjectID = "0";
        public string MAC = "11:22:33:44:55:66";
        public string DHCP = "true";
        public string IP = "0.0.0.0";
        public string SM = "255.255.255.0";
        public string UsingRt = "false";
        public string RtNode = "0";
        public string CutGroup = "0";
        public string IsMaster = "false";
        public string IsHMI = "false";

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild each item when the
        /// list is read back.
        /// </summary>
        public CLDClientDefinition() { }
    }


    //Provides a Class to Manage all the Network Devices in a IxriVo System
    public static class CLSystemNetworkDefinitionManager
    {
        /// <summary>
        /// The folder and the full file path are derived only in the RootPath setter and stay empty
        /// until RootPath is set.
        /// </summary>
        private static string Path = "";
        private static string FilePath = "";
        /// <summary>
        /// FileName is read only when RootPath is assigned, so a new FileName takes effect only
        /// after RootPath is set again.
        /// </summary>
        public static string FileName { get; set; } = "SND.xml";
        private static string rootPath = "";
        public static string RootPath
        {
            get { return rootPath; }
            set
            {
                rootPath = value;
                // For RootPath "/home/u/Documents", FilePath becomes
                // "/home/u/Documents/IxriVo/Discovery/SND.xml".
                Path = $"{rootPath}{System.IO.Path.DirectorySeparatorChar}IxriVo{System.IO.Path.DirectorySeparatorChar}Discovery";
                FilePath = $"{Path}{System.IO.Path.DirectorySeparatorChar}{FileName}";
            }
        }

        /// <summary>
        /// Every method here shares this list. DeserializeCollection and ConcatCLDs replace the
        /// list object rather than editing it, so a reference taken earlier can go stale.
        /// </summary>
        public static List<CLDClientDefinition> NetworkDevices { get; set; } = new List<CLDClientDefinition>();
        public static void DeleteSND()
        {
            if (File.Exists(FilePath))
            { File.Delete(FilePath); }
        }

        static bool ForceGroup(byte cutGroup)
        {
            // With fewer than two devices, nothing changes and false is returned, which also stops
            // the caller from merging and saving. Otherwise devices with ObjectID 0, 1, 2, 6 or 7
            // get the new cut group.
            if (NetworkDevices.Count >= 2)
            {
                foreach (var item in NetworkDevices)
                {
                    int num = -1;
                    Int32.TryParse(item.ObjectID, out num);
                    if (num != -1)
                    {
                        int x = Convert.ToInt32(item.ObjectID);
                        if ((x >= 0 && x <= 2) || (x == 6 || x == 7))
                        {
                            item.CutGroup = $"{cutGroup}";
                        }
                    }
                }
                return true;
            }
            return false;
        }
        public static void Option421Method()
        {
            if (ForceGroup(1))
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
            var addList = new List<CLDClientDefinition>();
            // The current list is copied because loading the temp file replaces NetworkDevices.
            addList.AddRange(NetworkDevices);

            var oldPath = FilePath;

            // Load and save always use FilePath, so it is redirected here. With "SND.xml",
            // removing the last four characters leaves "SND", and the path becomes "SNDtemp.xml".
            FilePath = $"{oldPath.Remove(FilePath.Length - 4)}{"temp.xml"}";
            NetworkDevices = new List<CLDClientDefinition>();
            // If the temp file is missing or unreadable, the list stays empty and the temp file
            // ends up holding only the copied devices. A successful load also writes
            // "SNDtemp.ini".
            DeserializeCollection();
            NetworkDevices.AddRange(addList);
            SerializeCollection();

            // Restoring the path before this save makes the merged list, temp contents plus
            // current devices, overwrite the main file as well.
            FilePath = oldPath;
            SerializeCollection();

        }
        /// <summary>
        /// Archives the main file as "SND" plus MM-dd-yyyy-HH-mm-ss plus ".xml" and copies it over
        /// the temp file. It then deletes the main file and empties the list. If the main file
        /// is missing, the list already in memory is written instead; if it cannot be read,
        /// nothing is done.
        /// </summary>
        public static void Option42Method()
        {
            // When the main file is missing, DeserializeCollection returns false but File.Exists
            // is also false, so the method goes on with the list already in memory.
            if (!DeserializeCollection() && File.Exists(FilePath)) return;

            var oldPath = FilePath;

            var newPath = $"{oldPath.Remove(FilePath.Length - 4)}{DateTime.Now.ToString("MM-dd-yyyy-HH-mm-ss")}.xml";
            // SerializeCollection writes wherever FilePath points. The path is switched for each
            // copy and restored before the delete, so only the main file is removed.
            FilePath = newPath;

            SerializeCollection();

            newPath = $"{oldPath.Remove(oldPath.Length - 4)}{"temp.xml"}";
            FilePath = newPath;
            SerializeCollection();

            FilePath = oldPath;
            File.Delete(FilePath);

            NetworkDevices.Clear();
        }

        public static bool DeserializeCollection()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    XmlSerializer xs = new XmlSerializer(typeof(List<CLDClientDefinition>));
                    FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    NetworkDevices = (List<CLDClientDefinition>)xs.Deserialize(stream);
                    stream.Close();

                    // Any exception from opening, parsing or writing the INI is caught and gives
                    // false. If the INI write fails, the loaded list is already in place even
                    // though false is returned.
                    GenerateINIFile();
                    return true;

                }
                catch { }
            }
            return false;
        }
        public static void SerializeCollection()
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<CLDClientDefinition>));
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            FileStream stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            xs.Serialize(stream, NetworkDevices);
            stream.Close();
        }
        public static void BackupCollection()
        {
            XmlSerializer xs = new XmlSerializer(typeof(List<CLDClientDefinition>));
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            // "bak" is appended to the full name, so "SND.xml" is backed up as "SND.xmlbak" in the
            // same folder.
            FileStream stream = new FileStream(FilePath + "bak", FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            xs.Serialize(stream, NetworkDevices);
            stream.Close();
        }

        private static void GenerateINIFile()
        {
            // An empty list writes no INI and leaves any earlier INI file as it was.
            if (NetworkDevices.Count > 0)
            {
                // TrimEnd strips trailing 'x', 'm' and 'l' characters back to the dot, so
                // "SND.xml" becomes "SND." and then "SND.ini".
                using (StreamWriter outputFile = File.CreateText(FilePath.TrimEnd("xml".ToCharArray()) + "ini"))
                {
                    outputFile.WriteLine("; " + FilePath);
                    outputFile.WriteLine("");
                    foreach (var network in NetworkDevices)
                    {
                        outputFile.WriteLine("[Device]");
                        outputFile.WriteLine("ID=" + network.ObjectID);
                        outputFile.WriteLine("MAC=" + network.MAC);
                        outputFile.WriteLine("IsMaster=" + network.IsMaster);
                        outputFile.WriteLine("IsHMI=" + network.IsHMI);
                        outputFile.WriteLine("Node=" + network.RtNode);
                        outputFile.WriteLine("CutGroup=" + network.CutGroup);
                        outputFile.WriteLine("");
                    }
                }
            }
        }
    }

}
