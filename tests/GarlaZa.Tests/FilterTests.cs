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
    }
}
