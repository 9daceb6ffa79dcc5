using MiraLio;
using Xunit;

namespace GarlaZa.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// The Butterworth lowpass is normalised to unity gain at DC and has its zeros at Nyquist.
        /// </summary>
        [Fact]
        public void LowpassPassesSteadyLevelAndStopsNyquist()
        {
            var steady = new LowpassFilterButterworthImplementation(10, 2, 1000);
            var alternating = new LowpassFilterButterworthImplementation(10, 2, 1000);
            double s = 0, a = 0;
            for (int i = 0; i < 2000; i++)
            {
                s = steady.compute(5.0);
                a = alternating.compute(i % 2 == 0 ? 5.0 : -5.0);
            }
            Assert.Equal(5.0, s, 6);
            Assert.Equal(0.0, a, 6);
        }

        /// <summary>
        /// The inlet filter of CLClient (internal), seeded and fed with MAX_INLET_PRESSURE as the model
        /// does while the power supply is not on, rounds its Q13.3 state back to the same value.
        /// </summary>
        [Fact]
        public void InletFilterHoldsASteadyMaxInletPressure()
        {
            var type = typeof(CLClient.FineLineAVM).Assembly.GetType("CLClient.CLFilters");
            object filter = System.Activator.CreateInstance(type, (byte)145);
            type.GetProperty("FilterLen").SetValue(filter, (byte)5);
            var lpf = type.GetMethod("Q13P3_RollingLPF");
            for (int i = 0; i < 10; i++)
                Assert.Equal((ushort)145, lpf.Invoke(filter, new object[] { (ushort)145 }));
        }
    }
}
