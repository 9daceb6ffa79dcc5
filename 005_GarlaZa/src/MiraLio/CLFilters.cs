using System;
using System.Linq;

namespace MiraLio
{
    public class CLFilters
    {
        public CLFilters()
        {

        }
    }

    /**
 * Lowpass filter implementation of arbitrary number of sections.
 */
    public class LowpassFilterButterworthImplementation
    {
        protected LowpassFilterButterworthSection[] section;


        /**
         * @param cutoffFrequencyHz The cutoff frequency of the lowpass filter in Hz.
         * @param numSections The number of first-order recursive sections in the filter.
         * @param Fs The sampling frequency in Hz.
         */
        public LowpassFilterButterworthImplementation(double cutoffFrequencyHz, int numSections, double Fs)
        {
            // Each section is second-order, so the order passed to the sections is 2 ×
            // numSections. E.g. numSections 2 gives a fourth-order filter with k = 1 and 2.
            // numSections 0 leaves the array empty, and compute then returns its input unchanged.
            this.section = new LowpassFilterButterworthSection[numSections];
            for (var sectionNumber = 0; sectionNumber < numSections; sectionNumber++)
            {
                this.section[sectionNumber] = new LowpassFilterButterworthSection(cutoffFrequencyHz, sectionNumber + 1, numSections * 2, Fs);
            }
        }


        /**
         * @param input The input to the filter.
         * @return Returns the filter output.
         */
        public double compute(double input)
        {
            var output = input;
            // Sections run in series and each keeps its own state, so one instance must be fed one
            // continuous signal.
            for (var sectionNumber = 0; sectionNumber < this.section.Length; sectionNumber++)
            {
                output = this.section[sectionNumber].compute(output);
            }
            return output;
        }
    }

    /**
     * Lowpass filter section for arbitrary Butterworth implementation. Each section
     * contains one FIRFilterImplementation, one IIRFilterImplementation and several
     * constants, a, b, and gain which specify the filter function.
     * The constants a, b, and gain for each section are computed in the code.
     *
     *  @param a Array containing three FIR filter coefficients for the filter function.
     *  @param b Array containing two IIR filter coefficients for the filter function.
     *  @param gain The gain of the filter section.  It is implemented with the constants a.
     */
    public class LowpassFilterButterworthSection
    {
        protected double gain;
        protected FIRFilterImplementation firFilter = new FIRFilterImplementation(3);
        protected IIRFilterImplementation iirFilter = new IIRFilterImplementation(2);
        protected double[] a = new double[3];
        protected double[] b = new double[2];


        /**
         * This function computes the parameters for a second-order lowpass Butterworth filter section.
         *
         * @param cutoffFrequencyHz The cutoff frequency of the lowpass filter in Hz.
         * @param k The section number (starting from 1) of a recursive filter with multiple sections.
         * @param n The filter order, twice the number of sections in the filter.
         * @param Fs The sampling frequency in Hz.
         */
        public LowpassFilterButterworthSection(double cutoffFrequencyHz, double k, double n, double Fs)
        {
            // Bilinear transform with a prewarped cutoff: c = 2·Fs·tan(π·fc/Fs). fc must stay
            // below Fs/2, where tan grows without bound. E.g. fc = 100 and Fs = 1000 give c ≈
            // 649.8.
            var c = 2 * Fs * Math.Tan(Math.PI * cutoffFrequencyHz / Fs);
            // Cosine term for pole pair k of an order-n Butterworth filter. For n = 2 and k = 1 it
            // is ≈ 0.707.
            var d = -Math.Cos((Math.PI * ((2 * k) + n - 1)) / (2 * n));

            // The numerator is c²·(1, 2, 1), scaled by gain below, which puts its zeros at
            // Nyquist.
            this.a[0] = c * c;
            this.a[1] = 2 * c * c;
            this.a[2] = c * c;
            var denominator = (4 * (Fs * Fs)) + (4 * Fs * d * c) + (c * c);
            // The b terms are stored negated so the IIR stage can add them. With these values the
            // section has unity gain at DC.
            this.b[0] = ((2 * c * c) - (8 * Fs * Fs)) / -denominator;
            this.b[1] = ((4 * (Fs * Fs)) - (4 * Fs * d * c) + (c * c)) / -denominator;
            this.gain = 1 / denominator;
        }


        /**
         * @param input The input to the filter section.
         * @return Returns the filter section output.
         */
        public double compute(double input)
        {
            // Gain is applied before the FIR stage. The FIR and IIR stages keep separate histories
            // between calls.
            return this.iirFilter.compute(this.firFilter.compute(this.gain * input, this.a), this.b);
        }
    };
    /**
 * Highpass filter implementation of arbitrary number of sections.
 */
    public class HighpassFilterButterworthImplementation
    {
        protected HighpassFilterButterworthSection[] section;


        /**
         * @param cutoffFrequencyHz The cutoff frequency of the highpass filter in Hz.
         * @param numSections The number of first-order recursive sections in the filter.
         * @param Fs The sampling frequency in Hz.
         */
        public HighpassFilterButterworthImplementation(double cutoffFrequencyHz, int numSections, double Fs)
        {
            this.section = new HighpassFilterButterworthSection[numSections];
            for (var sectionNumber = 0; sectionNumber < numSections; ++sectionNumber)
            {
                // Each section is second-order, so the overall order is 2 × numSections, as in the
                // lowpass.
                this.section[sectionNumber] = new HighpassFilterButterworthSection(cutoffFrequencyHz, sectionNumber + 1, numSections * 2, Fs);
            }
        }


        /**
         * @param input The input to the filter.
         * @return Returns the filter output.
         */
        public double compute(double input)
        {
            var output = input;
            for (var sectionNumber = 0; sectionNumber < this.section.Length; ++sectionNumber)
            {
                output = this.section[sectionNumber].compute(output);
            }
            return output;
        }
    };

    /**
     * Highpass filter section for arbitrary Butterworth implementation. Each section
     * contains one FIRFilterImplementation, one IIRFilterImplementation and several
     * constants, a, b, and gain which specify the filter function.
     * The constants a, b, and gain for each section are computed in the code.
     *
     *  @param a Array containing three FIR filter coefficients for the filter function.
     *  @param b Array containing two IIR filter coefficients for the filter function.
     *  @param gain The gain of the filter section.  It is implemented with the constants a.
     */
    public class HighpassFilterButterworthSection
    {
        protected double gain;
        protected FIRFilterImplementation firFilter = new FIRFilterImplementation(3);
        protected IIRFilterImplementation iirFilter = new IIRFilterImplementation(2);
        protected double[] a = new double[3];
        protected double[] b = new double[2];


        /**
         * This function computes the parameters for a second-order Butterworth highpass filter section.
         *
         * @param cutoffFrequencyHz The cutoff frequency of the highpass filter in Hz.
         * @param k The section number (starting from 1) for a recursive filter with multiple sections.
         * @param n The filter order, twice the number of sections in the filter.
         * @param Fs The sampling frequency in Hz.
         */
        public HighpassFilterButterworthSection(double cutoffFrequencyHz, double k, double n, double Fs)
        {
            // Reciprocal of the lowpass section's prewarped constant. fc must be above 0 and below
            // Fs/2, since fc = 0 divides by zero.
            var c = 1 / (2 * Fs * Math.Tan(Math.PI * cutoffFrequencyHz / Fs));
            var d = -Math.Cos((Math.PI * ((2 * k) + n - 1)) / (2 * n));

            // The numerator is 4·Fs²·(1, -2, 1), which sums to zero, so the section passes no DC.
            this.a[0] = 4 * (Fs * Fs);
            this.a[1] = -8 * (Fs * Fs);
            this.a[2] = 4 * (Fs * Fs);
            var denominator = (4 * (Fs * Fs)) + (4 * Fs * d / c) + (1 / (c * c));
            // As in the lowpass section, the denominator terms are stored negated for the additive
            // IIR stage.
            this.b[0] = ((2 / (c * c)) - (8 * Fs * Fs)) / -denominator;
            this.b[1] = ((4 * (Fs * Fs)) - (4 * Fs * d / c) + (1 / (c * c))) / -denominator;
            this.gain = 1 / denominator;
        }

        /**
         * @param input The input to the filter section.
         * @return Returns the filter section output.
         */
        public double compute(double input)
        {
            return this.iirFilter.compute(this.firFilter.compute(this.gain * input, this.a), this.b);
        }
    };

    /**
 * Bandpass filter implementation.  This function combines highpass and lowpass filter sections to
 * implement a bandpass filter of arbitrary length.
 */
    public class BandpassFilterButterworthImplementation
    {
        protected LowpassFilterButterworthImplementation lowpassFilter;
        protected HighpassFilterButterworthImplementation highpassFilter;


        /**
         * The constructor generates the internal filters.
         * @param bottomFrequencyHz
         * @param topFrequencyHz
         * @param numSections The number of filter sections in the lowpass and highpass filters.
         * @param Fs Sampling frequency in Hz.
         */
        public BandpassFilterButterworthImplementation(double bottomFrequencyHz, double topFrequencyHz, int numSections, double Fs)
        {
            // The lowpass sets the upper edge and the highpass the lower edge. bottomFrequencyHz
            // must be below topFrequencyHz for a passband to exist, and each side gets numSections
            // sections.
            this.lowpassFilter = new LowpassFilterButterworthImplementation(topFrequencyHz, numSections, Fs);
            this.highpassFilter = new HighpassFilterButterworthImplementation(bottomFrequencyHz, numSections, Fs);
        }


        /**
         * @param input The input to the filter.
         * @return Returns the output of the filter.
         */
        public double compute(double input)
        {
            // Both stages are linear, so running the lowpass before the highpass gives the same
            // output as the reverse order.
            return this.highpassFilter.compute(this.lowpassFilter.compute(input));
        }
    };


    /**
 * This class implements an arbitrary order FIR (finite impulse response) filter.
 * The array 'z' contains the input to the filter as well at each of the tap points along
 * the FIR delay line.  The algorithm is the usual one of shifting the old data
 * values along the array from high to low. The input is put into 'z[0]' and the output
 * is computed in the local variable 'sum' which is returned.
 */
    public class FIRFilterImplementation : CLFilters
    {
        /// <summary>
        /// Delay line. It must hold at least as many entries as the coefficient array passed to
        /// compute.
        /// </summary>
        protected double[] z;
        public FIRFilterImplementation(int order)
        {
            this.z = new double[order];
        }


        /**
         * @param input the input to the filter.
         * @param a the array of FIR filter coefficients.
         * @return method returns response Hz.
         */
        public double compute(double input, double[] a)
        {
            var sum = 0.0;
            // Walks from the oldest tap to the newest, so each z[t] copies z[t-1] before that slot
            // is overwritten. z[0] then takes the new input.
            for (var tapNumber = a.Length - 1; tapNumber >= 0; --tapNumber)
            {
                if (tapNumber > 0)
                {
                    // If it's not the last one ...
                    this.z[tapNumber] = this.z[tapNumber - 1];
                    // ... shift the entire array
                }
                else
                {
                    this.z[tapNumber] = input;
                    // z[0] always points to the current input
                }
                sum += a[tapNumber] * this.z[tapNumber];
                // Multiple current input and previous input
            }
            return sum;
        }
    };



    /**
     * This class implements an arbitrary order IIR (infinite impulse response) filter.
     */
    public class IIRFilterImplementation
    {
        /// <summary>
        /// Holds past outputs, newest in z[0]. Its length must be at least that of b.
        /// </summary>
        protected double[] z;

        public IIRFilterImplementation(int order)
        {
            this.z = new double[order];
        }


        /**
         * The method takes the arguments and computes a simple difference equation.
         * The contents of 'z' are shifted to compute the previous output values
         * which are stored in z[0], z[1], z[2] ... depending on the filter order.
         * All values of 'z' are kept between invocations of the method. All the
         * IIR filter constants and intermediate values must be computed externally.
         *
         * @param input The input to the filter.
         * @param b The denominator coefficients of the filter.
         * @return Returns the response of the filter for previous steps.
         */
        public double compute(double input, double[] b)
        {
            var response = input;

            // Feedback uses the outputs from before this call, so the sum must finish before the
            // shift below.
            for (var tapNumber = 0; tapNumber < b.Length; tapNumber++)
            {
                response += b[tapNumber] * this.z[tapNumber];
            }

            for (var tapNumber = b.Length - 1; tapNumber >= 0; tapNumber--)
            {
                // If it's not the last one ...
                if (tapNumber > 0)
                {
                    this.z[tapNumber] = this.z[tapNumber - 1];
                    // ... shift the entire array
                }

                else
                {
                    // z[0] always points to the current input
                    this.z[tapNumber] = response;
                }
            }
            return response;
        }

    }
}
