/*
 * Implements Butterworth lowpass, highpass and bandpass filters that take one sample per compute
 * call. Lowpass and highpass filters chain second-order sections, each feeding the next. A section
 * scales the sample, then runs it through a three-tap FIR for the numerator and a two-tap IIR for
 * the feedback, with coefficients from the bilinear transform using a tangent-prewarped cutoff.
 * Sections keep their delay lines between calls, so each signal needs its own instance and samples
 * must arrive in order. StaticOptions, a set of process-wide boolean flags with code strings, sits
 * alongside.
 */
using System;

namespace MiraLio
{
    /// <summary>
    /// Has no members; FIRFilterImplementation derives from it.
    /// </summary>
    public class CLFilters
    {
        public CLFilters()
        { }
    }

    public class LowpassFilterButterworthImplementation
    {
        /// <summary>
        /// Sections in cascade order; section[0] receives the raw input.
        /// </summary>
        protected LowpassFilterButterworthSection[] section;

        /// <summary>
        /// For numSections = 2 the order is 4 and the sections get Fn = 1 and 2, giving q of about
        /// 0.383 and 0.924, the damping of the two fourth-order Butterworth pole pairs. With zero
        /// sections, compute returns its input unchanged.
        /// </summary>
        public LowpassFilterButterworthImplementation(double cutoffFrequencyHz, // Hz
                                                                  int numSections,
                                                                  double Fs) // Hz, sample rate
        {
            section = new LowpassFilterButterworthSection[numSections];

            // Create sections and initialise terms
            for (int k = 0; k < numSections; k++)
                section[k] = new LowpassFilterButterworthSection(cutoffFrequencyHz,
                                                                                     k + 1, // Butterworth filter's indices start at 1 (not 0)
                                                                                     numSections * 2, // "Order" of one section is 2, so order of  overall N
                                                                                     Fs);
        }

        public double compute(double input)
        {
            double output = input;
            for (int k = 0; k < section.Length; k++)
                output = section[k].compute(output);

            return output;
        }
    }

    public class LowpassFilterButterworthSection
    {
        protected double gain;
        protected FIRFilterImplementation firFilter = new FIRFilterImplementation(3);
        protected IIRFilterImplementation iirFilter = new IIRFilterImplementation(2);
        protected double[] a = new double[3];
        protected double[] b = new double[2];

        public LowpassFilterButterworthSection(double cutoffFrequencyHz,
                                                                 double Fn,  // 1, 2, ... N/2
                                                                 double N, // even
                                                                 double Fs)  // Hz, sample rate
        {
            // Prewarped cutoff in rad/s; the cutoff must stay below Fs/2, since tan grows without
            // bound toward pi/2 and turns negative past it.
            double C = 2 * Fs * Math.Tan(Math.PI * cutoffFrequencyHz / Fs);
            // The analog prototype is C^2 / (s^2 + 2qCs + C^2), so 2q is this section's damping.
            double q = -Math.Cos(Math.PI * (2 * Fn + N - 1) / (2 * N));

            // Numerator C^2 (1 + 2z^-1 + z^-2), the bilinear image of C^2, with a double zero at
            // Nyquist.
            a[0] = C * C;
            a[1] = 2 * C * C;
            a[2] = C * C;

            // Constant term of the transformed denominator; b holds its z^-1 and z^-2 terms
            // divided by minus this, so the IIR stage can add them. At z = 1 both sides sum to
            // 4C^2, so the DC gain is exactly 1.
            double denominator = 4 * Fs * Fs + 4 * Fs * q * C + C * C;
            b[0] = (2 * C * C - 8 * Fs * Fs) / -denominator;
            b[1] = (4 * Fs * Fs - 4 * Fs * q * C + C * C) / -denominator;
            gain = 1 / denominator;
        }

        public double compute(double input)
        {
            // Gain is applied before the FIR so the numerator taps stay unnormalised; both stages
            // shift their delays on every call.
            return iirFilter.compute(firFilter.compute(gain * input, a), b);
        }
    }


    // Use for bandpass filters
    public class HighpassFilterButterworthImplementation
    {
        protected HighpassFilterButterworthSection[] section;

        public HighpassFilterButterworthImplementation(double cutoffFrequencyHz, // Hz
                                                                   int numSections,
                                                                   double Fs) // Hz, sample rate
        {
            section = new HighpassFilterButterworthSection[numSections];

            // Create sections and initialise terms
            for (int k = 0; k < numSections; k++)
                section[k] = new HighpassFilterButterworthSection(cutoffFrequencyHz,
                                                                                      k + 1, // Butterworth filter's indices start at 1 (not 0)
                                                                                      numSections * 2, // "Order" of one section is 2, so order of  overall N
                                                                                      Fs);
        }

        public double compute(double input)
        {
            double output = input;
            for (int k = 0; k < section.Length; k++)
                output = section[k].compute(output);

            return output;
        }
    }

    public class HighpassFilterButterworthSection
    {
        protected double gain;
        protected FIRFilterImplementation firFilter = new FIRFilterImplementation(3);
        protected IIRFilterImplementation iirFilter = new IIRFilterImplementation(2);
        protected double[] a = new double[3];
        protected double[] b = new double[2];

        public HighpassFilterButterworthSection(double cutoffFrequencyHz,
                                                                  double Fn,  // 1, 2, ... N/2
                                                                  double N, // even
                                                                  double Fs)  // Hz, sample rate
        {
            // Here C is the reciprocal of the prewarped cutoff, so each 1/C below stands where the
            // lowpass section uses C.
            double C = (1 / (2 * Fs * Math.Tan(Math.PI * cutoffFrequencyHz / Fs)));
            double q = -Math.Cos(Math.PI * (2 * Fn + N - 1) / (2 * N));

            // Numerator 4Fs^2 (1 - 2z^-1 + z^-2) puts a double zero at DC; at z = -1 numerator and
            // denominator both sum to 16Fs^2, so the gain at Nyquist is 1.
            a[0] = 4*Fs*Fs;
            a[1] = -8 * Fs * Fs;
            a[2] = 4 *Fs * Fs;

            double denominator = 4 * Fs * Fs + 4 * Fs * q / C + 1/(C*C);

            b[0] = ((2 / (C * C)) - (8 * Fs * Fs)) / -denominator;
            b[1] = ((4 * Fs * Fs) - (4 * Fs * q / C) + 1 / (C * C)) / -denominator;
            gain = 1 / denominator;
        }

        public double compute(double input)
        {
            return iirFilter.compute(firFilter.compute(gain * input, a), b);
        }
    }


    public class BandpassFilterButterworthImplementation
    {
        protected LowpassFilterButterworthImplementation lowpassFilter;
        protected HighpassFilterButterworthImplementation highpassFilter;

        public BandpassFilterButterworthImplementation(double bottomFrequencyHz,
                                         double topFrequencyHz,
                                                                   int numSections,
                                                                   double Fs) // Hz, sample rate
        {
            // The lowpass takes the top edge and the highpass the bottom edge, so a passband
            // exists only when bottomFrequencyHz is below topFrequencyHz; the total order is four
            // times numSections.
            lowpassFilter = new LowpassFilterButterworthImplementation(topFrequencyHz,
                                                                                          numSections,
                                                                                          Fs);
            highpassFilter = new HighpassFilterButterworthImplementation(bottomFrequencyHz,
                                                                                           numSections,
                                                                                           Fs);
        }

        public double compute(double input)
        {
            return highpassFilter.compute(lowpassFilter.compute(input));
        }
    }

    public class FIRFilterImplementation : CLFilters
    {
        /// <summary>
        /// z[0] holds the newest input and z[k] the input from k calls back.
        /// </summary>
        protected double[] z; // The array of delay elements z^-1

        public FIRFilterImplementation(int order)
        {
            z = new double[order];
        }

        /// <summary>
        /// Walks from the last tap down, shifting each delay before using it, so the sum is
        /// a[0]x[n] + a[1]x[n-1] + a[2]x[n-2]. A longer than the constructor's order throws
        /// IndexOutOfRangeException.
        /// </summary>
        public double compute(double input, double[] a)
        {
            double output = 0;

            // Difference/convolution equation
            // Work backwards through array to update delays
            // Write output until last array element updated
            for (int k = a.Length - 1; k >= 0; k--)
            {
                // Update pipeline
                if (k > 0)
                    z[k] = z[k - 1];
                else
                    z[k] = input;

                // Multiply this number in the pipeline by the corresponding difference coefficient
                output += a[k] * z[k];
            }
            return output;
        }
    }

    public class IIRFilterImplementation
    {
        /// <summary>
        /// Unlike the FIR line, z[k] holds the output from k + 1 calls back.
        /// </summary>
        protected double[] z; // The array of delay elements z^-1

        public IIRFilterImplementation(int order)
        {
            z = new double[order];
        }

        /// <summary>
        /// Feedback is summed from the old delays before they shift, so a[0] multiplies y[n-1] and
        /// a[1] y[n-2]; the new output then enters z[0]. The sections pass b, already negated, as
        /// a.
        /// </summary>
        public double compute(double input, double[] a)
        {
            double output = input;

            // Difference/convolution equation
            for (int k = 0; k < a.Length; k++)
                output += a[k] * z[k];

            // Update pipeline
            for (int k = a.Length - 1; k >= 0; k--)
            {
                if (k > 0)
                    z[k] = z[k - 1];
                else
                    z[k] = output;
            }
            return output;
        }
    }

    /// <summary>
    /// Every flag starts false and is shared across the process; three of the code strings keep a
    /// leading zero that the property names drop.
    /// </summary>
    public static class StaticOptions
    {
        public static bool Option1213 { get; set; }= false;
        public static bool Option42 { get; set; } = false;
        public static bool Option421 { get; set; } = false;
        public static bool Option422 { get; set; } = false;
        public static bool Option423 { get; set; } = false;
        public static bool Option905 { get; set; } = false;
        public static bool Option617 { get; set; } = false;
        public static bool Option513 { get; set; } = false;
        public const String OPT_42_CMD = "42";
        public const String OPT_1213_CMD = "1213";
        public const String OPT_421_CMD = "421";
        public const String OPT_422_CMD = "422";
        public const String OPT_423_CMD = "423";
        public const String OPT_905_CMD = "0905";
        public const String OPT_0617_CMD = "0617";
        public const String OPT_513_CMD = "0513";
    }


}
