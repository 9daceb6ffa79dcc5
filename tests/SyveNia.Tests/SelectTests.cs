/*
 * Drives the selection screen of the running HMI shared by the HMI collection. Each test calls the
 * form's click handlers by name, then reads list rows and labels back through the fixture. The
 * second test depends on call order: it sets the units, selects a material, and only then opens
 * the thickness list and picks a row, after which it checks the view page's labels.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveNia.Tests
{
    [Collection("HMI")]
    public class SelectTests
    {
        readonly RunningHmi hmi;
        public SelectTests(RunningHmi hmi) { this.hmi = hmi; }

        /// <summary>
        /// Flattens a ListView into one string per item by joining every subitem's text with
        /// commas. The first subitem is the item's own text, so a one-column row gives just "Mild
        /// Steel" and a two-column row gives "N2,N2".
        /// </summary>
        string[] Rows(string listView)
        {
            ListView list = hmi.Field<ListView>(listView);
            return hmi.Ui(() => list.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray());
        }

        [Fact]
        public void SelectListsMaterialsUnitsAndMarkingGasesOfTheCharts()
        {
            hmi.Call("OperatorMaterialClick", null, EventArgs.Empty);
            Assert.Equal(new[] { "Mild Steel", "Stainless Steel" }, Rows("listViewCharts"));
            Assert.True(hmi.Ui(() => hmi.Field<Panel>("panelSelection").Visible));
            hmi.Call("OperatorUnitsClick", null, EventArgs.Empty);
            Assert.Equal(new[] { "Imperial", "Metric" }, Rows("listViewConfig"));
            hmi.Call("OperatorMarkingGasTypeClick", null, EventArgs.Empty);
            Assert.Equal(new[] { "N2,N2", "Ar,Air" }, Rows("listViewConfig"));
        }

        [Fact]
        public void ChosenThicknessShowsTheChartValuesOnTheViewPage()
        {
            // Imperial units make speeds read in ipm and pressures in PSI, which the label
            // assertions below expect.
            hmi.Ui(() => hmi.Form.SetUnitsFromHost("Imperial"));
            hmi.Call("OperatorMaterialClick", null, EventArgs.Empty);
            ListView list = hmi.Field<ListView>("listViewCharts");
            hmi.Ui(() => list.Items.Cast<ListViewItem>().First(i => i.Text == "Mild Steel").Selected = true);
            hmi.Call("OperatorThicknessClick", null, EventArgs.Empty);
            // Thickness alone does not pick a single row here, so the third column (80) selects
            // the 80 A row for 0.500.
            hmi.Ui(() => list.Items.Cast<ListViewItem>().First(i => i.Text == "0.500" && i.SubItems[2].Text == "80").Selected = true);
            // Mild Steel, 80 A, 0.500 in: 80 ipm at 82 PSI plasma.
            Assert.True(hmi.Until(() => hmi.Field<Label>("labelCutTravelSpeed").Text == "80 ipm"));
            Assert.Equal("82 PSI", hmi.Ui(() => hmi.Field<Label>("labelPlasmaPressure").Text));
            Assert.Equal("0.500", hmi.Ui(() => hmi.Field<Label>("labelSelectedThickness").Text));
            // The mark record's own preflow/postflow (20 PSI), not its plasma pressure (40 or 35 PSI).
            Assert.True(hmi.Until(() => hmi.Field<Label>("labelMarkPrePressure").Text == "20 PSI" && hmi.Field<Label>("labelMarkPostPressure").Text == "20 PSI"));
        }
    }
}
