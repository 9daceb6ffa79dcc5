/*
 * Detects the running operating system when constructed and picks a root folder to match. Linux
 * and macOS get the user's documents folder, Windows gets the shared documents folder, and any
 * other system keeps an empty RootPath and a platform named "Undefined OS".
 */
using System;
using System.Runtime.InteropServices;
using static ZalteNex;

namespace GarlaZa
{
    
    public class CutLincIdentification
    {

        public string RootPath { get; set; } = ""; 

        /// <summary>
        /// The initializer value never survives, because the constructor assigns Platform on every
        /// path.
        /// </summary>
        public OSPlatform Platform {
            get;
            private set;
        } = OSPlatform.Create("NULL");
        public CutLincIdentification()
        {
            // Overwritten in every branch below, so default never remains after construction.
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
                RootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            }
            else
            {
                // RootPath keeps its empty initial value on this path.
                Platform = OSPlatform.Create("Undefined OS");
            }
        }
    }
}
