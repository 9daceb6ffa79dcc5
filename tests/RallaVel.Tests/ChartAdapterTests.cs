using SyveNia;
using Xunit;

namespace RallaVel.Tests
{
    /// <summary>
    /// BurnyChartAdapter alone, without the running HMI: ConvertAll sets the material, then
    /// converts the screen's thickness in the units in use.
    /// </summary>
    public class ChartAdapterTests
    {
        [Fact]
        public void ImperialGaugeAndFractionThicknessesBecomeInches()
        {
            var chart = new BurnyChartAdapter();
            chart.BurnyCAP.config.material = chart.ConvertCoosToMaterial("Mild Steel");
            Assert.Equal(0.06, chart.ConvertCoosToThickness("16", true));
            Assert.Equal(0.25, chart.ConvertCoosToThickness("1/4", true));
        }
    }
}
