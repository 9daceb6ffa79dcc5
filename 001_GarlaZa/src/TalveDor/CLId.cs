/*
 * Detects the operating system once, picks a documents folder for it as RootPath, and takes a
 * snapshot of the assemblies loaded in the current domain. IdentifyEnvironment triggers that
 * detection on first use and then reports the results.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ZalteNex;

namespace TalveDor
{
    public static class CLId
    {
        public static string RootPath { get; set; }= "";

        public static List<Assembly> Assemblies { get; set; }= null;

        public static OSPlatform Platform { get; private set; } = OSPlatform.Create("NULL");


        static Action<string, VerL> VerboseAction;

        /// <summary>
        /// Linux and macOS use the user's documents folder and Windows the shared documents folder.
        /// Any other OS leaves RootPath as it was and only renames Platform.
        /// </summary>
        private static void setPlatformResource()
        {
            Platform=new OSPlatform();
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Platform=OSPlatform.Linux;
                RootPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                Platform = OSPlatform.OSX;
                RootPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                Platform = OSPlatform.Windows;
                RootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            }
            else
            {
                Platform = OSPlatform.Create("Undefined OS");
                VerboseAction?.Invoke($"ID>Undefined OS", VerL.VerboseID);
            }

            // Assigned last and used as the already-initialised marker, so assemblies loaded later
            // are never added.
            Assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
        }

        public static string IdentifyEnvironment(Action<string, VerL> verbose)
        {
            string setup = "Versions: ";
            if (Assemblies==null)
            {
                setPlatformResource();
            }
                
            if (verbose != null)
            {
                verbose("ID>RunTime OS = " + Platform.ToString(), VerL.VerboseID);
                verbose("ID>CutLincResourceList = {", VerL.VerboseID);
                foreach (Assembly a in Assemblies)
                {
                    verbose($"ID> [{a.IsFullyTrusted.ToString()}]-" + a.FullName, VerL.VerboseID);
                    setup+=$"[{a.GetName().Name}-{a.GetName().Version}] ";
                }
                verbose("ID>};", VerL.VerboseID);
            }
            return setup;
        }
    }
}
