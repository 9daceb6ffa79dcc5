/*
 * Keeps the list of network device definitions in memory and stores it as XML under
 * RootPath/CutLinc/Discovery. Each successful load also writes a matching .ini summary. RootPath
 * must be assigned before any load or save, because its setter builds the directory and file paths
 * that the file methods read. The Option421/422/423 methods force a cut group onto selected
 * devices and merge them with a temp file. Option42Method backs up the current list, moves it to
 * that temp file and clears it.
 */
namespace CLSystemNetworkDefinition
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Every setting, including flags and numbers, is a public string, so XmlSerializer writes each
    /// one as an element. Flags hold the text "true" or "false", and the initial values remain for
    /// any element a loaded file omits.
    /// </summary>
    [Serializable]
    public class CLDClientDefinition
    {
        public string Name="Slave";
        public string ObjectID = "0";
        public string MAC = "11:22:33:44:55:66";
        public string DHCP = "true";
        public string IP="0.0.0.0";
        public string SM = "255.255.255.0";
        public string UsingRt = "false";
        public string RtNode = "0";
        public string CutGroup = "0";
        public string IsMaster = "false";
        public string IsHMI = "false";
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild entries on load.
        /// </summary>
        public CLDClientDefinition() { }
    }

    public static class CLSystemNetworkDefinitionManager{

        /// <summary>
        /// Shared in-memory list. DeserializeCollection replaces the instance outright, so
        /// references held elsewhere keep pointing at the old list.
        /// </summary>
        public static List<CLDClientDefinition> NetworkDevices { get; set; }= new List<CLDClientDefinition>();

        static string Path = "";

        static string FilePath = "";

        public static string FileName { get; set; }= "SND.xml";

        static string rootPath = "";
        /// <summary>
        /// Setting this rebuilds both paths; on Linux, for example, RootPath "/docs" gives
        /// "/docs/CutLinc/Discovery/SND.xml". FileName is read only here, so a changed FileName
        /// takes effect only when RootPath is set again.
        /// </summary>
        public static string RootPath { get { return rootPath; } set { rootPath = value;  Path = rootPath + System.IO.Path.DirectorySeparatorChar + "CutLinc" + System.IO.Path.DirectorySeparatorChar + "Discovery";
                FilePath = Path + System.IO.Path.DirectorySeparatorChar + FileName;
            } }

        public static void DeleteSND()
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);                
            }
        }

        /// <summary>
        /// With at least two devices, writes b as decimal text into the CutGroup of each device
        /// whose ObjectID parses to 0, 1, 2, 6 or 7, then returns true. For example, b = 2 turns
        /// ObjectID "6" into CutGroup "2" and leaves "3" or "abc" untouched. With fewer than two
        /// devices nothing changes and it returns false, so the caller skips the merge.
        /// </summary>
        static bool ForceGroup(byte b)
        {
            if (NetworkDevices.Count >= 2)
            {
                foreach (CLDClientDefinition d in NetworkDevices)
                {
                    int slave = -1;
                    if (!int.TryParse(d.ObjectID, out slave)) slave = -1;
                    if (slave != -1)
                    {
                        switch (slave)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 6:
                            case 7:
                                d.CutGroup = string.Format("{0}", b);
                                continue;
                            default:
                                continue;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts the selected devices into cut group 1 and merges; the 422 and 423 variants do the
        /// same with groups 2 and 3.
        /// </summary>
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
            List<CLDClientDefinition> tempCLD = new List<CLDClientDefinition>();
            // Only the references are copied, so the same device objects end up in the merged
            // list.
            tempCLD.AddRange(NetworkDevices); //copy

            string filename = FilePath;

            // Drops the last four characters and appends "temp.xml", so ".../SND.xml" becomes
            // ".../SNDtemp.xml". FilePath must point here while the temp list is loaded and saved.
            FilePath = string.Format("{0}{1}", filename.Remove(FilePath.Length - 4), "temp.xml" );

            // Replaces NetworkDevices with the temp file contents and writes "SNDtemp.ini". If the
            // temp file is missing or unreadable, NetworkDevices is emptied first, so only tempCLD
            // is kept.
            if (!DeserializeCollection()) NetworkDevices = new List<CLDClientDefinition>();
            NetworkDevices.AddRange(tempCLD);
            SerializeCollection();

            // The main path is restored before the second save, so the merged list is written to
            // both the temp file and the main file.
            FilePath = filename;
            SerializeCollection();
        }        

        public static void Option42Method()
        {            
            // Returns early only when the main file exists but cannot be read. With no file, the
            // current in-memory list is backed up and moved instead.
            if (!DeserializeCollection() && File.Exists(FilePath)) return;

            string filename = FilePath;                

            // The backup name is the main name without ".xml", plus the current time as
            // MM-dd-yyyy-HH-mm-ss, plus ".xml". Two backups made within the same second overwrite
            // each other.
            FilePath = string.Format("{0}{1}.xml", filename.Remove(FilePath.Length - 4), DateTime.Now.ToString("MM-dd-yyyy-HH-mm-ss"));
            SerializeCollection();//takes backup.

            // The list is then written to the temp file that ConcatCLDs later merges from, after
            // which the main file is deleted and the list emptied.
            FilePath =  string.Format("{0}{1}", filename.Remove(filename.Length - 4), "temp.xml");
            SerializeCollection();
            FilePath = filename;
            File.Delete(FilePath);
            NetworkDevices.Clear();
        }

        /// <summary>
        /// Returns true only when the file exists, parses and its .ini is written; any exception
        /// gives false. If the .ini step throws, NetworkDevices has already been replaced even
        /// though false is returned.
        /// </summary>
        public static bool DeserializeCollection()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    XmlSerializer x = new XmlSerializer(typeof(List<CLDClientDefinition>));
                    FileStream readFileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    NetworkDevices = (List<CLDClientDefinition>)x.Deserialize(readFileStream);
                    readFileStream.Close();
                    GenerateINIFile();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        public static void SerializeCollection()
        {
            XmlSerializer x = new XmlSerializer(typeof(List<CLDClientDefinition>));
            if (!System.IO.Directory.Exists(Path))
            {
                System.IO.Directory.CreateDirectory(Path);
            }
            // FileMode.Create overwrites any existing file at FilePath.
            FileStream writeFileStream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            x.Serialize(writeFileStream, NetworkDevices);
            writeFileStream.Close();
        }

        public static void BackupCollection()
        {
            XmlSerializer x = new XmlSerializer(typeof(List<CLDClientDefinition>));
            if (!System.IO.Directory.Exists(Path))
            {
                System.IO.Directory.CreateDirectory(Path);
            }
            // Appends "bak" to the full file name, giving for example "SND.xmlbak", and leaves the
            // main file untouched.
            string bakPath = FilePath + "bak";
            FileStream writeFileStream = new FileStream(bakPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            x.Serialize(writeFileStream, NetworkDevices);
            writeFileStream.Close();
        }

        private static void GenerateINIFile()
        {
            // An empty list writes no .ini, so one left by an earlier load remains.
            if (NetworkDevices.Count > 0)
            {
                // TrimEnd strips any trailing run of 'x', 'm' and 'l' characters, so ".../SND.xml"
                // becomes ".../SND." and the output file is ".../SND.ini".
                string path = FilePath.TrimEnd("xml".ToCharArray());
                using (StreamWriter stream = File.CreateText(path + "ini"))
                {
                    stream.WriteLine("; " + FilePath);
                    stream.WriteLine("");
                    foreach (CLDClientDefinition d in NetworkDevices)
                    {
                        stream.WriteLine("[Device]");
                        stream.WriteLine("ID=" + d.ObjectID);
                        stream.WriteLine("MAC=" + d.MAC);
                        stream.WriteLine("IsMaster=" + d.IsMaster);
                        stream.WriteLine("IsHMI=" + d.IsHMI);
                        stream.WriteLine("Node=" + d.RtNode);
                        stream.WriteLine("CutGroup=" + d.CutGroup);
                        stream.WriteLine("");
                    }
                }
            }
        }
    }
}
