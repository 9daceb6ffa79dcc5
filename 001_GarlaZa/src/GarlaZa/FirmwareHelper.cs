/*
 * Finds firmware image files and splits their names into fields. GetFirmwareFiles lists a Firmware
 * folder under CutLincIdentification's root path, and GetSideLoadFiles lists a caller-given
 * folder. Either list, with a tag from GetFileTag, can be passed to GetFirmwareInfo, which returns
 * one flat string array for every matching file. Errors there go to the optional OnServerLog
 * callback instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarlaZa
{
    public class FirmwareHelper
    {
        /// <summary>
        /// FLGC and APC share the tag "FLGC"; any other value returns an empty string.
        /// </summary>
        public string GetFileTag(TelbeRix.PALOBJECTS pobj)
        {
            String fileTag = "";

            switch (pobj)
            {
                case TelbeRix.PALOBJECTS.FLGC:
                case TelbeRix.PALOBJECTS.APC:
                    fileTag = "FLGC";
                    break;
            }
            return fileTag;

        }
        /// <summary>
        /// For each name containing fileTag it adds the full path. If the name splits on '-' into
        /// exactly two parts it adds the first, and if the second part splits on '.' into exactly
        /// five it adds those five and the byte length. FLGC-1.2.3.4.bin yields the path, FLGC, 1,
        /// 2, 3, 4, bin and the size. Names that fail a split add fewer entries, so the array has
        /// no fixed stride per file.
        /// </summary>
        public String[] GetFirmwareInfo(String fileTag, String[] files)
        {
            List<String> recList = new List<string>();
            // An exception, including one from a null list or tag, ends the loop; entries added
            // before it are still returned.
            try
            {
                foreach (String filepathname in files)
                {

                    FileInfo info = new FileInfo(filepathname);
                    if (info.Name.Contains(fileTag))
                    {
                        recList.Add(info.FullName);
                        String[] sides = info.Name.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        if (sides.Length == 2)
                        {
                            recList.Add(sides[0]);
                            String[] rest = sides[1].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                            if (rest.Length == 5)
                            {
                                recList.Add(rest[0]);
                                recList.Add(rest[1]);
                                recList.Add(rest[2]);
                                recList.Add(rest[3]);
                                recList.Add(rest[4]);
                                recList.Add(Convert.ToString(info.Length));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OnServerLog?.Invoke(String.Format("CLS>Error {0}", e.ToString()), ZalteNex.VerL.VerboseServer);
            }
            return recList.ToArray();
        }
        /// <summary>
        /// While null, errors in GetFirmwareInfo are dropped without a log.
        /// </summary>
        public Action<String, ZalteNex.VerL> OnServerLog = null;
        public String[] GetFirmwareFiles()
        {
            CutLincIdentification cli = new CutLincIdentification();
            String firmwaredirhome = cli.RootPath + Path.DirectorySeparatorChar.ToString() + "CutLinc" + Path.DirectorySeparatorChar.ToString() + "Firmware";
            // Creating the folder first keeps Directory.GetFiles from throwing
            // DirectoryNotFoundException.
            if (Directory.Exists(firmwaredirhome) == false)
            {
                Directory.CreateDirectory(firmwaredirhome);
            }
            return Directory.GetFiles(firmwaredirhome);
        }

        public String[] GetSideLoadFiles(String path)
        {
            // Under Mono a backslash is part of a file name: a Windows path such as C:\ControllerData\bin
            // becomes its folders (C:/ControllerData/bin). Nothing changes on Windows.
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (Directory.Exists(path) == false)
            {
                return new string[0];
            }
            return Directory.GetFiles(path);
        }
    }
}
