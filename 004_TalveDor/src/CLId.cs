/*
 * Detects the host OS on first use, picks a documents folder as RootPath and snapshots the loaded
 * assemblies. IdentifyEnvironment then reports these through an optional callback and returns a
 * version summary. A null Assemblies marks detection as not yet done.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TalveDor
{
    public static class CLId
    {
        #region Platform
        public static string RootPath { get; set; } = "";
        public static List<Assembly> Assemblies { get; set; } = null;
        public static OSPlatform Platform { get; private set; } = OSPlatform.Create("NULL");
        private static Action<string, ZalteNex.VerL> VerboseAction;

        private static void setPlatformResource()
        {
            Platform = default;
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Platform = OSPlatform.Linux;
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
                // Windows uses the shared public documents folder rather than the per-user one
                // used on Linux and macOS.
                RootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            }
            else
            {
                // On an unrecognised OS, RootPath keeps whatever value it already had.
                Platform = OSPlatform.Create("Undefined OS");
                VerboseAction?.Invoke(@"ID>Undefined OS", ZalteNex.VerL.DEV_VER);
            }
            Assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
        }

        public static string IdentifyEnvironment (Action<String, ZalteNex.VerL> verbose)
        {
            string retstr = "Versions: ";
            // Detection runs lazily and only once, unless something sets Assemblies back to null.
            if (Assemblies == null) { setPlatformResource(); }
            // With a null callback, nothing is appended, so the result is just "Versions: ".
            if (verbose != null)
            {
                verbose.Invoke(@"ID>RunTime OS = "+Platform.ToString(), ZalteNex.VerL.DEV_VER);
                verbose.Invoke(@"ID>IxriVoResourceList = {", ZalteNex.VerL.DEV_VER);
                foreach (Assembly item in Assemblies)
                {
                    verbose.Invoke(@"ID> [" + item.IsFullyTrusted.ToString() + "]-" + item.FullName, ZalteNex.VerL.DEV_VER);
                    retstr +="[" + item.GetName().Name +"-"+item.GetName().Version+ "] ";
                }
                verbose.Invoke(@"ID>};", ZalteNex.VerL.DEV_VER);
            }
            return retstr;
        }
        #endregion
    }
}
