/*
 * Locates firmware files on disk and breaks their names into parts. GetFirmwareFiles lists a
 * Firmware folder under the root path from IxriVoIdentification, and creates the folder first so a
 * missing folder gives an empty listing rather than an exception. GetSideLoadFiles lists any given
 * folder, or returns an empty array when that folder is absent. GetFileTag turns an object kind
 * into the tag that GetFirmwareInfo matches against file names.
 */
using TelbeRix;
using System;
using System.Collections.Generic;
using System.IO;

namespace GarlaZa
{
    public class FirmwareHelper
    {
        /// <summary>
        /// Receives error text from GetFirmwareInfo; when null, caught errors are dropped without a
        /// trace.
        /// </summary>
        public Action<string, ZalteNex.VerL> OnServerLog;
        /// <summary>
        /// Returns the Reader tag, useally FLGC, for Flagship
        /// </summary>
        /// <param name="pobj"></param>
        /// <returns></returns>
        public string GetFileTag(PALOBJECTS pobj)
        {
            // Every kind other than the two checked gets the empty tag, and an empty tag matches
            // every file name in GetFirmwareInfo because Contains("") is true.
            string Tag = "";
            if (pobj == PALOBJECTS.FLGC || pobj == PALOBJECTS.APC)
            {
                Tag = "FLGC";
            }
            return Tag;
        }

        public string[] GetFirmwareInfo(string fileTag,string[] files)
        {
            // Flat result read by position: per matching file the full path, then the reader name
            // if the name splits into two halves, then six more entries if the second half has
            // five dotted parts. E.g. "FLGC-1.2.3.4.bin" gives path, FLGC, 1, 2, 3, 4, bin, size,
            // so one file yields 1, 2 or 8 entries.
            List<string> newList = new List<string>();
            try
            {
                foreach (string s in files)
                {
                    FileInfo info = new FileInfo(s);
                    if (info.Name.Contains(fileTag))                                //attempt to find our reader firmware
                    {
                       
                        newList.Add(info.FullName);

                        // Empty pieces are dropped, so "A--B" still yields two halves, while
                        // "A-B-C" yields three and leaves only the path for that file.
                        string[] halfs = info.Name.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);      //Attempt to split the remining
                        if (halfs.Length == 2)                                                                              //We should have 2 pieces
                        {
                            newList.Add(halfs[0]);                                                                          //Reader name
                            string[] sections = halfs[1].Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);    //FW Name and attic it hopefully has 5 more pieces
                            if (sections.Length == 5)                                                                       //Nothing left, no attic/Flash confusion yet
                            {
                                newList.Add(sections[0]);                                                                   //Version
                                newList.Add(sections[1]);                                                                   //XY
                                newList.Add(sections[2]);                                                                   //V
                                newList.Add(sections[3]);                                                                   //Z
                                newList.Add(sections[4]);                                                                   //Extension
                                newList.Add(Convert.ToString(info.Length));                                                 //File size.
                            }
                        }
                    }
                }
            }
#pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                // An exception stops the loop, but entries already gathered are still returned.
                OnServerLog?.Invoke(string.Format("CLS>Error {0}", ex.ToString()), ZalteNex.VerL.VerboseServer);
            }
#pragma warning restore CA1031 // Do not catch general exception types
            return newList.ToArray();
        }

        public string[] GetFirmwareFiles()
        {
            IxriVoIdentification ClsSys = new IxriVoIdentification();

            string RootPath = ClsSys.RootPath + Path.DirectorySeparatorChar + "IxriVo" + Path.DirectorySeparatorChar + "Firmware";
            if (!Directory.Exists(RootPath))
            {
                Directory.CreateDirectory(RootPath);
            }

            return Directory.GetFiles(RootPath);                                                                                //Determine the files in this folder.
        }


        /// <summary>
        /// Unlike GetFirmwareFiles, a missing folder is not created here.
        /// </summary>
        public string[] GetSideLoadFiles(string path)
        {
            if (!Directory.Exists(path))
            {
                return new string[0];
            }
            return Directory.GetFiles(path);
        }
    }
}
