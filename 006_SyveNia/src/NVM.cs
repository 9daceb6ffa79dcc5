/*
 * Persists application settings as XML. NvmData carries the fields with their defaults, and NVM is
 * a singleton wrapping one NvmData whose properties read and write straight through to it. Changes
 * stay in memory until WriteNVM serializes the whole object to nvm.xml. RestoreNVM loads that
 * file, falls back to defaults on any failure, and stamps the running assembly version.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;



namespace SyveNia
{
    [Serializable]
    public class NvmData
    {
        public int Process = 0;
        public string LangaugeFileName = "NA";
        public string LanguageCode = "English";
        public char DefaultQuality = 'N';
        public bool AutoStartup = true;
        public string AdapterName = "CutLinc";
        public string ServerApp = "\\Zalberix Electric\\CLFServer\\CLFServer.exe";
        public string AppVersion = "";
        /// <summary>
        /// Four torch enables by default, only the first on.
        /// </summary>
        public bool[] ActiveTorches = new bool[] { true, false, false, false };
        public bool UsingFLDO = false;
        public NvmData()
        {
        }
    }
    public sealed class NVM
    {
        /// <summary>
        /// Created during type initialisation before the static constructor body sets the paths;
        /// the instance constructor does not use them.
        /// </summary>
        private static NVM self = new NVM();
        static readonly string PlatformPath;
        static readonly string Path;
        static readonly string FilePath;



        public bool UsingFLDO { get { return nvmData.UsingFLDO; } set { nvmData.UsingFLDO = value; } }
        public string ServerApp {  get { return nvmData.ServerApp; } set {  nvmData.ServerApp = value; } }
        public string AdapterName{ get { return nvmData.AdapterName; } set {  nvmData.AdapterName = value; } }
        public bool AutoStartup { get { return nvmData.AutoStartup; } set { nvmData.AutoStartup = value; } }
        public int Process { get { return nvmData.Process; } set { nvmData.Process = value; } }
        public string LanguageCode { get { return nvmData.LanguageCode; } set { nvmData.LanguageCode = value; } }
        public char DefaultQuality { get { return nvmData.DefaultQuality; } set { nvmData.DefaultQuality = value; } }
        public string AppVersion { get { return nvmData.AppVersion; } set { nvmData.AppVersion = value; } }
        /// <summary>
        /// The setter replaces the array reference, so the NVM then shares the caller's array and
        /// saves its later changes.
        /// </summary>
        public bool[] ActiveTorches { get => nvmData.ActiveTorches; set => nvmData.ActiveTorches = value; }

        /// <summary>
        /// Replaced wholesale by RestoreNVM, so values read from it earlier are not updated.
        /// </summary>
        private NvmData nvmData = new NvmData();
        
        private NVM()
        {
        }


        public static NVM Instance
        {
            get
            {
                return self;
            }
        }
        /// <summary>
        /// Returns true only when the stored AppVersion differs from the assembly version. On a
        /// first run the open fails, defaults with an empty AppVersion are written, the empty
        /// string then mismatches, and the file is written again with the version, giving true.
        /// </summary>
        public bool RestoreNVM()
            {
            bool retCode = false;
            XmlSerializer xmlser = new XmlSerializer(typeof(NvmData));
            try
            {
                using (FileStream file = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                {
                    nvmData = (NvmData)xmlser.Deserialize(file);
                    file.Flush();
                    file.Close();
                }
            }
            catch
            {
                // Any failure, such as a missing or malformed file, replaces the settings with
                // defaults and overwrites the file.
                nvmData = new NvmData();
                WriteNVM();
            }
            Assembly assembly = Assembly.GetAssembly(GetType());
            string version = assembly.GetName().Version.ToString();
            if (!nvmData.AppVersion.Equals(version))
                {
                nvmData.AppVersion = version;
                WriteNVM();
                retCode = true;
                }
            return retCode;
        }


        public void WriteNVM()
        {
            XmlSerializer writer = new XmlSerializer(typeof(NvmData));
            if (Directory.Exists(Path) == false)
                Directory.CreateDirectory(Path);
            // FileMode.Create truncates an existing file; a failure here is not caught and reaches
            // the caller.
            FileStream filestream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            writer.Serialize(filestream, nvmData);
            filestream.Close();
        }
        /// <summary>
        /// The settings file ends up as &lt;CommonDocuments&gt;\SyveNia\NVM\nvm.xml.
        /// </summary>
        static NVM()
        {
            PlatformPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            Path = PlatformPath + System.IO.Path.DirectorySeparatorChar + "SyveNia" + System.IO.Path.DirectorySeparatorChar
                        + "NVM";
            FilePath = Path + System.IO.Path.DirectorySeparatorChar + "nvm.xml";
        }
    }
}
