/*
 * Tests how CutChartManager handles its chart file, builds its option lists and selects cut and
 * mark records. xUnit makes a new instance of this class for every test and calls Dispose after
 * it, so each test gets its own empty root folder and fresh fields. Initialize hands the manager
 * seven callbacks. They store every list under a key and keep the last cut record, mark record,
 * cut transfer value and metric flag the manager reports. Tests then change the selection and read
 * those fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GarraRen;
using Xunit;

namespace GarraRen.Tests
{
    /// <summary>
    /// Each test points PlatformPath (the common documents folder) at its own temporary folder and
    /// keeps what the manager hands its callers, as CLClient's AModel does.
    /// </summary>
    public class CutChartManagerTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "GarraRenTests-" + Guid.NewGuid().ToString("N"));
        readonly Dictionary<string, List<string>> lists = new Dictionary<string, List<string>>();
        ChartCutRecord cut;
        ChartMarkRecord mark;
        string cutTransfer;
        bool metric;

        public void Dispose()
        {
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        CutChartManager NewManager()
        {
            return new CutChartManager { PlatformPath = root };
        }

        bool Initialize(CutChartManager m)
        {
            // The currents and thicknesses lists are copied, so each holds what that call
            // reported; the other lists are kept as handed in.
            return m.Initialize(l => lists["materials"] = l, (l, b, q) => lists["currents"] = new List<string>(l),
                l => lists["thicknesses"] = new List<string>(l), l => lists["units"] = l, l => lists["consumables"] = l,
                l => lists["markingGases"] = l, (c, k, ct, mt, isMetric) => { cut = c; mark = k; cutTransfer = ct; metric = isMetric; });
        }

        void WriteChartFile(string version)
        {
            Directory.CreateDirectory(Path.Combine(root, "LEPCC"));
            // The written file has the given Version, Code 3 and an empty Charts list, so if the
            // file is kept it shows up as zero charts.
            File.WriteAllText(Path.Combine(root, "LEPCC", "LC300M.xml"),
                "<?xml version=\"1.0\"?><ReleasedCharts><Version>" + version + "</Version><Code>3</Code><SystemType>LC300M</SystemType><Charts /></ReleasedCharts>");
        }

        [Fact]
        public void InitializeWritesTheChartFileAndReadsItBack()
        {
            var m = NewManager();
            // With no file under the root, Initialize writes the chart file itself and then loads
            // it.
            Assert.True(Initialize(m));

            Assert.True(File.Exists(Path.Combine(root, "LEPCC", "LC300M.xml")));
            ReleasedCharts onDisk = m.ReleasedCharts;
            // The written chart is version A1, code 3, with three charts.
            Assert.Equal(("A1", 3, 3), (onDisk.Version, onDisk.Code, onDisk.Charts.Count));
            Assert.Equal(("A1", "3"), (m.Revision, m.Code));
            // The default selection (first consumable, its first thickness) is found at once.
            Assert.Equal(CutChartManager.CCErrors.SUCCESS, m.Error);
            Assert.Equal(("0.250", "O2", "N2"), (cut.Thickness, cut.PlasmaGasType, mark.PlasmaGasType));
        }

        [Theory]
        [InlineData("A0", "A1", 3)]
        [InlineData("Z1", "Z1", 0)]
        public void InitializeReplacesAnOlderFileUnlessItIsAZVersion(string stored, string used, int consumables)
        {
            // An A0 file is replaced by the A1 chart with its three charts, while a Z1 file is
            // kept as it is, empty chart list included.
            WriteChartFile(stored);
            var m = NewManager();
            Initialize(m);

            Assert.Equal(used, m.Revision);
            Assert.Equal((used, consumables), (m.ReleasedCharts.Version, m.ReleasedCharts.Charts.Count));
        }

        [Fact]
        public void InitializeListsTheChartsOptions()
        {
            Initialize(NewManager());

            Assert.Equal(new[] { "Mild Steel", "Stainless Steel" }, lists["materials"]);
            Assert.Equal(new[] { "80", "140" }, lists["currents"]);
            // Thicknesses end up those of the selected (first) current, as the chart starts locked.
            Assert.Equal(new[] { "0.250", "0.500" }, lists["thicknesses"]);
            Assert.Equal(new[] { "Imperial", "Metric" }, lists["units"]);
            Assert.Equal(new[] { "Copper" }, lists["consumables"]);
            Assert.Equal(new[] { "N2:N2", "Ar:Air" }, lists["markingGases"]);
        }

        [Fact]
        public void SelectionFindsCutAndMarkRecordsAndIsRestored()
        {
            var m = NewManager();
            Initialize(m);
            // A Metric 140 Mild Steel selection at 12 with marking on and Ar:Air reports plasma
            // pressure 5.9, transfer 3.8 and metric true through the callback.
            Assert.True(m.SetGangOf7(ConsumableTypes.Copper, "Mild Steel", "140", "12", "Metric", true, "Ar:Air"));
            Assert.Equal(("12", "5.9", "3.8", true), (cut.Thickness, cut.PlasmaPressure, cutTransfer, metric));
            Assert.Equal(("Ar", "Air", "15"), (mark.PlasmaGasType, mark.ShieldGasType, mark.Current));
            // The thickness list now holds the metric thicknesses for the 140 rating.
            Assert.Equal(new[] { "12", "20" }, lists["thicknesses"]);

            // A second manager on the same root restores the last selection, so the selection is
            // kept under the root between managers.
            var again = NewManager();
            // Clearing cut shows that the restored selection is reported again through the
            // callback.
            cut = null;
            Assert.True(Initialize(again));
            Assert.Equal(("Mild Steel", "140", "12", "Metric", true, "Ar:Air"),
                (again.MaterialType, again.Current, again.Thickness, again.Units, again.Marking, again.MarkingGases));
            Assert.Equal("12", cut.Thickness);
        }

        [Fact]
        public void ThicknessNotInTheChartGivesItsError()
        {
            var m = NewManager();
            Initialize(m);

            Assert.False(m.SetGangOf7(ConsumableTypes.Copper, "Mild Steel", "80", "0.375", "Imperial", false, "N2:N2"));
            Assert.Equal(CutChartManager.CCErrors.FAILED_TO_FIND_THICKNESS, m.Error);
            // Initialize had set cut to the default record, so null here means the failed
            // selection reported no cut record.
            Assert.Null(cut);
        }

        [Fact]
        public void MaxCurrentDropsHigherRatedConsumables()
        {
            var m = NewManager();
            Initialize(m);

            // Setting MaxCurrent to 100 removes the 140 rating and reports the shorter current
            // list at once.
            m.MaxCurrent = 100;
            Assert.Equal(new[] { "80" }, lists["currents"]);
            // Asking for a dropped rating is then refused with FAILED_TO_FIND_CURRENT.
            m.Current = "140";
            Assert.Equal(CutChartManager.CCErrors.FAILED_TO_FIND_CURRENT, m.Error);
        }
    }
}
