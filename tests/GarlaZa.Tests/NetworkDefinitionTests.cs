/*
 * Round-trips the network device list through CLSystemNetworkDefinitionManager, whose RootPath and
 * NetworkDevices are static. Each test points RootPath at a new temporary folder, sets the list,
 * saves it, empties the list and loads it back, so whatever is asserted must have come from the
 * file. The folder is removed in finally whatever happens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CLSystemNetworkDefinition;
using Xunit;

namespace GarlaZa.Tests
{
    public class NetworkDefinitionTests
    {
        /// <summary>
        /// The server points RootPath at the documents folder; here it points at a temporary folder.
        /// </summary>
        [Fact]
        public void SavedDefinitionLoadsBackAndDeleteRemovesIt()
        {
            // A GUID in "N" form, 32 hex digits with no dashes, makes the folder unique to this
            // run.
            string root = Path.Combine(Path.GetTempPath(), "GarlaZaTests-" + Guid.NewGuid().ToString("N"));
            // The definition file is expected at CutLinc/Discovery/SND.xml under the root.
            string file = Path.Combine(root, "CutLinc", "Discovery", "SND.xml");
            try
            {
                CLSystemNetworkDefinitionManager.RootPath = root;
                CLSystemNetworkDefinitionManager.NetworkDevices = new List<CLDClientDefinition>
                {
                    new CLDClientDefinition { Name = "FLGC", ObjectID = "1", MAC = "0:4:238:1:2:3", RtNode = "2", CutGroup = "1", UsingRt = "True" },
                    new CLDClientDefinition { Name = "FL300", ObjectID = "2", MAC = "0:4:238:1:2:4", RtNode = "3", CutGroup = "1", IsMaster = "true" },
                };
                CLSystemNetworkDefinitionManager.SerializeCollection();
                // Emptying the list before loading means the values checked below can only come
                // from SND.xml.
                CLSystemNetworkDefinitionManager.NetworkDevices = new List<CLDClientDefinition>();

                Assert.True(CLSystemNetworkDefinitionManager.DeserializeCollection());
                var d = CLSystemNetworkDefinitionManager.NetworkDevices;
                Assert.Equal(2, d.Count);
                // Values are strings and keep their case, so "True" and "true" each come back as
                // written.
                Assert.Equal(("FLGC", "1", "0:4:238:1:2:3", "2", "1", "True"), (d[0].Name, d[0].ObjectID, d[0].MAC, d[0].RtNode, d[0].CutGroup, d[0].UsingRt));
                Assert.Equal(("FL300", "2", "0:4:238:1:2:4", "3", "true"), (d[1].Name, d[1].ObjectID, d[1].MAC, d[1].RtNode, d[1].IsMaster));

                Assert.True(File.Exists(file));
                // DeleteSND removes the saved file from the same root.
                CLSystemNetworkDefinitionManager.DeleteSND();
                Assert.False(File.Exists(file));
            }
            finally
            {
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Option 421 puts the power supplies and gas console in cut group 1; without an earlier
        /// SNDtemp.xml to merge with, the saved SND holds each device once.
        /// </summary>
        [Fact]
        public void Option421WithoutATempFileSavesEachDeviceOnce()
        {
            string root = Path.Combine(Path.GetTempPath(), "GarlaZaTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                CLSystemNetworkDefinitionManager.RootPath = root;
                CLSystemNetworkDefinitionManager.NetworkDevices = new List<CLDClientDefinition>
                {
                    new CLDClientDefinition { Name = "FLGC", ObjectID = "1", MAC = "0:4:238:1:2:3", RtNode = "2" },
                    new CLDClientDefinition { Name = "FL300", ObjectID = "2", MAC = "0:4:238:1:2:4", RtNode = "3" },
                };
                // Option421Method assigns cut group 1 and saves, even though the devices here have
                // no CutGroup of their own.
                CLSystemNetworkDefinitionManager.Option421Method();
                CLSystemNetworkDefinitionManager.NetworkDevices = new List<CLDClientDefinition>();

                Assert.True(CLSystemNetworkDefinitionManager.DeserializeCollection());
                // Each device appears once, in the order given, with cut group 1.
                Assert.Equal(new[] { "FLGC 1", "FL300 1" }, CLSystemNetworkDefinitionManager.NetworkDevices.Select(d => $"{d.Name} {d.CutGroup}"));
            }
            finally
            {
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }
    }
}
