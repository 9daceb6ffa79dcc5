/*
 * Detects the operating system on first use, picks a documents folder for RootPath from it and
 * takes a snapshot of the loaded assemblies. IdentifyEnvironment reports these through a callback
 * the caller supplies and returns a version summary built from the same snapshot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TalveDor
{
    using ZalteNex;


    public static class CLId
    {
        /// <summary>
        /// Null means detection has not run yet, and IdentifyEnvironment relies on that to call
        /// setPlatformResource only once.
        /// </summary>
        public static List<Assembly> Assemblies { get; set; } = null;
        public static string RootPath { get; set; } = "";
        public static OSPlatform Platform { get; private set; } = OSPlatform.Create("NULL");

        private static Action<string, VerL> VerboseAction;


        private static void setPlatformResource()
        {
            Platform = new OSPlatform();

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Platform = OSPlatform.Linux;
                // Linux and macOS use the user's Documents folder, while Windows uses the shared
                // public Documents folder. An unrecognised OS leaves RootPath unchanged.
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
            // Only assemblies loaded at this moment are captured; assemblies loaded later never
            // appear in the report.
            Assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
        }

        public static string IdentifyEnvironment(Action<string, VerL> verbose)
        {
            string vs = "Versions: ";
            if (Assemblies == null)
            {
                setPlatformResource();
            }
            // The version string is built only inside this branch, so a null callback returns just
            // "Versions: ".
            if (verbose != null)
            {
                verbose($"ID>RunTime OS = {Platform.ToString()}", VerL.VerboseID);

                verbose($"ID>IxriVoResourceList = {{", VerL.VerboseID);
                foreach (var assembly in Assemblies)
                {
                    verbose($"ID> [{assembly.IsFullyTrusted.ToString()}]-{assembly.FullName}", VerL.VerboseID);

                    vs += $"[{assembly.GetName().Name}-{assembly.GetName().Version}] ";
                }

                verbose($"ID>}};", VerL.VerboseID);
            }
            return vs;
        }
    }

}
