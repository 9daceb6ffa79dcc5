/*
 * Checks that CutGroupChartManager writes its built-in torch chart under a fresh temporary root
 * and reports the selectable lists and chosen records through the callbacks given to Initialize.
 * It also checks that the manager keeps the selection for the next Initialize. Initialized stores
 * each list callback's result in the lists dictionary by key, and stores the cut, mark and NVM
 * values in fields, so every assertion reads what the latest Initialize or selection change
 * delivered. Dispose removes the whole root afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GarraRen;
using Xunit;

namespace GarraRen.Tests
{
    /// <summary>
    /// The cut group manager keeps one BRITEVO file per PublishedChart_ type; here under a
    /// temporary PlatformPath.
    /// </summary>
    public class CutGroupChartManagerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, named with a dashless GUID, so two tests never
        /// share a BRITEVO directory.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "GarraRenGroupTests-" + Guid.NewGuid().ToString("N"));
        readonly Dictionary<string, List<string>> lists = new Dictionary<string, List<string>>();
        ChartCutRecord cut;
        ChartMarkRecord mark;
        SelectedNVM nvm;

        public void Dispose()
        {
            // The delete is recursive, so the BRITEVO folder and its torch file go with the root.
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        CutGroupChartManager Initialized()
        {
            var m = new CutGroupChartManager("LC300M.xml") { PlatformPath = root };
            // A later Initialize overwrites the same keys, and the cut and mark fields are set
            // again on selection changes, so they always hold the latest delivery.
            m.Initialize(l => lists["materials"] = l, (l, b, q) => lists["currents"] = l, l => lists["thicknesses"] = l,
                l => lists["units"] = l, l => lists["consumables"] = l, l => lists["markingGases"] = l,
                (c, k, ct, mt, isMetric) => { cut = c; mark = k; }, n => nvm = n);
            return m;
        }

        [Fact]
        public void InitializeWritesTheTorchFileAndTheLibraryReadsItBack()
        {
            var m = Initialized();

            Assert.True(File.Exists(Path.Combine(root, "BRITEVO", "LC300M.xml")));
            Assert.Equal(new[] { "Mild Steel", "Stainless Steel" }, lists["materials"]);
            Assert.Equal(new[] { "80", "140" }, lists["currents"]);
            Assert.Equal(new[] { "0.250", "0.500", "0.750" }, lists["thicknesses"]);
            Assert.Equal(new[] { "Imperial", "Metric" }, lists["units"]);
            Assert.Equal(new[] { "Copper" }, lists["consumables"]);
            Assert.Equal(new[] { "N2:N2", "Ar:Air" }, lists["markingGases"]);

            ReleasedCharts lc300m = m.CompleteTorchLibrary["LC300M"];
            Assert.Equal(("A1", 3, "LC300M", 3), (lc300m.Version, lc300m.Code, lc300m.SystemType, lc300m.Charts.Count));
        }

        [Theory]
        [InlineData("A0", "A1")]
        [InlineData("Z1", "Z1")]
        public void AnOlderTorchFileIsReplacedUnlessItIsAZVersion(string stored, string used)
        {
            Directory.CreateDirectory(Path.Combine(root, "BRITEVO"));
            // The older chart is placed on disk before Initialize runs: a stored A0 is replaced by
            // the built-in A1, while a stored Z1 is kept as it stands.
            File.WriteAllText(Path.Combine(root, "BRITEVO", "LC300M.xml"),
                "<?xml version=\"1.0\"?><ReleasedCharts><Version>" + stored + "</Version><Code>3</Code><SystemType>LC300M</SystemType><Charts /></ReleasedCharts>");
            var m = Initialized();

            Assert.Equal(used, m.CompleteTorchLibrary["LC300M"].Version);
        }

        [Fact]
        public void TheFirstInitializeAddsTheTorchToTheLibrary()
        {
            // No torch file yet: the built-in chart is written and is in the library at once.
            Assert.Contains("LC300M", Initialized().GetTorchLibKeys());
        }

        [Fact]
        public void UnitsCanBeSetBeforeInitialize()
        {
            var m = new CutGroupChartManager("LC300M.xml") { PlatformPath = root };
            m.Units = "Metric";
            Assert.Equal("Metric", m.Units);
        }

        [Fact]
        public void SelectionFindsCutAndMarkRecordsAndIsRestored()
        {
            var m = Initialized();
            // The first Initialize writes the torch file and adds the torch to the library.
            Assert.Contains("LC300M", m.CompleteTorchLibrary.Keys);
            m.SelectedTorch = "LC300M";
            // The seven selection values are consumable, material, current, thickness, units, a
            // flag and marking gases. True means matching records were found and handed to the
            // callback. The mark record takes its plasma gas N2 from "N2:N2".
            Assert.True(m.SetGangOf7(ConsumableTypes.Copper, "Stainless Steel", "80", "0.250", "Imperial", false, "N2:N2"));
            Assert.Equal(("0.250", "Air", "N2"), (cut.Thickness, cut.PlasmaGasType, mark.PlasmaGasType));

            m.Thickness = "0.375";
            // The chart's thickness list holds 0.250, 0.500 and 0.750 but not 0.375, so the
            // callback now reports no cut record.
            Assert.Null(cut);

            nvm = null;
            // A second Initialize on the same root hands back the selection made by SetGangOf7,
            // not the later unmatched thickness.
            Initialized();
            Assert.Equal(("LC300M", "Stainless Steel", "80", "0.250", "Imperial", "N2:N2"),
                (nvm.Torch, nvm.Material, nvm.Current, nvm.Thickness, nvm.Units, nvm.MarkingGasses));
        }
    }
}
