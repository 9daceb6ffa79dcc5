/*
 * Detects the running operating system and picks a documents folder as RootPath: the user's
 * documents on Linux and macOS, the shared documents on Windows, and an empty path with a custom
 * platform on any other OS.
 */
using System.Runtime.InteropServices;
using System;
using System.IO;

namespace GarlaZa
{
    public class CutLincIdentification
    {
        public string RootPath { get; set; } = "";
        public OSPlatform Platform { get; private set; } = OSPlatform.Create("NULL");

        public CutLincIdentification()
        {
            // The initializer's value is overwritten here and again by whichever branch runs, so
            // Platform always ends as one of the four values set below.
            Platform = default(OSPlatform);
         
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
                RootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            }
            else
                Platform = OSPlatform.Create("Undefined OS");

        }
    }

}
