using System;
using MiraLio;

namespace MiraLio
{
    #region Filter Helper objects

    #region FilterBase Class


    /// <summary>
    /// Empty base type; only FIRFilterImplementation derives from it, and it holds no state or
    /// behavior.
    /// </summary>
    public class CLFilters
    {
        #region Constructors

        public CLFilters()
        {
        }

        #endregion
    }

    #endregion

    #region FIR Class


    /// <summary>
    /// Direct-form FIR stage: keeps the last N inputs in z and returns their weighted sum with the
    /// coefficients passed in.
    /// </summary>
    public class FIRFilterImplementation : CLFilters
    {
        #region Protected Variables

        #region Arrays

        protected double[] z;

        #endregion

        #endregion

        #region Constructors

        public FIRFilterImplementation(int order)
        {
            // The delay line length must be at least the coefficient array length passed to
            // compute, or compute indexes past z.
            z = new double[order];
        }

        #endregion

        #region Helper/Low-level Methods

        /// <summary>
        /// Walks from the oldest tap down so each z[i] is shifted before being read, then the
        /// newest input lands in z[0]. The output uses the shifted values, so z[0] is the current
        /// input.
        /// </summary>
        public double compute(double input, double[] a)
        {
            double out1;
                
            out1 = 0.0;
            // Looping downward is what keeps the shift from overwriting values not yet moved;
            // counting up would copy z[0] into every slot.
            for (int i = a.Length - 1; i >= 0; i--)
            {
                if (i > 0)
                {
                    z[i] = z[i - 1];
                }
                else
                {
                    z[i] = input;
                }
                out1 = out1 + (a[i] * z[i]);
            }
            
            return out1;
        }

        #endregion
    }

    #endregion

    #region IIRFilter Class

    /// <summary>
    /// All-pole recursive stage: adds the weighted past outputs to the input and feeds the result
    /// back into z.
    /// </summary>
    public class IIRFilterImplementation
    {
        #region Protected Variables

        #region Arrays

        protected double[] z;

        #endregion

        #endregion

        #region Constructors

        public IIRFilterImplementation(int order)
        {
            z = new double[order];
        }

        #endregion

        #region Helper/Low-level Methods

        /// <summary>
        /// Feedback terms are summed before the shift, so they use the previous outputs. Only
        /// afterwards is the new output pushed into z[0].
        /// </summary>
        public double compute(double input, double[] a)
        {
            double out1 = input;
            for (int i = 0; i < a.Length; i++)
            {
                // Coefficients are added, not subtracted, so the b values built by the sections
                // already carry the negated sign.
                out1 = (out1) + (a[i] * z[i]);
            }
            // Same downward shift as the FIR stage; reversing it would smear z[0] across the whole
            // line.
            for (int i = a.Length - 1; i >= 0; i--)
            {
                if (i > 0)
                {
                    z[i] = z[i - 1];
                }
                else
                {
                    z[i] = out1;
                }
            }


            return out1;
        }


        #endregion
    }

    #endregion

    #region Filter Implementations

       #region Butterworth Lowpass Filter

        /**
         * This object implements a cascade of LowpassFilterButterworthSection filters
         * by instantiating the filters and then computing the filter section outputs.
         */
        public class LowpassFilterButterworthImplementation
        {
            #region Protected Variables

            #region Objects

            // Array of LowpassFilterButterworthSection objects
            protected LowpassFilterButterworthSection[] section;

            #endregion

            #endregion

            #region Constructor
            /**
             * Constructor.
             * 
             * Instantiate a object containing an array of
             * LowpassFilterButterworthSection filters.
             * 
             * @param cutoffFrequencyHz cutoff frequency in Hertz
             * @param numSections the number of sections comprising the lowpass filter
             * @param sampleFrequency is the sample frequency at which the filter is computed in Hz
             * 
             */
            public LowpassFilterButterworthImplementation(double cutoffFrequencyHz,
                int numSections, double Fs)
            {

                // Instantiate the array of filter section objects
                section = new LowpassFilterButterworthSection[numSections];

                // Initialize each filter section
                for (int sectionIdx = 0; sectionIdx < numSections; sectionIdx++)
                {
                    // Each section is second order, so the overall order passed as n is twice the
                    // section count. For example, numSections 2 gives n 4 and k values 1 and 2.
                    section[sectionIdx] = new LowpassFilterButterworthSection(cutoffFrequencyHz,
                        sectionIdx + 1, numSections * 2, Fs);

                }
            }

            #endregion

            #region Low-level/Public Methods

            /**
             * Compute the value of the lowpass filter to the args input and return
             * the result
             * @param input the number that the filter is to be applied against
             * @return filtered value
             *
             */
            public double compute(double input)
            {
                double out1 = input;

                // Use each Butterworth filter computation
                // as input to next filter.
                for (int i = 0; i < section.Length; i++)
                {
                    // Sections run in series and each keeps its own state, so one instance must
                    // see samples in order from a single signal.
                    out1 = section[i].compute(out1);
                }

                return out1;
            }

            #endregion

        }





        #region Butterworth Section Inner Class

        /**
         * A section class for the Lowpass Butterworth Filter. Instantiate object for
         * each section of the filter.
         */
        public class LowpassFilterButterworthSection
        {
            #region Protected Variables

            #region Doubles

            /// <summary>
            /// Applied to the input before the FIR stage rather than to the output.
            /// </summary>
            protected double gain;

            #endregion

            #region Objects

            //objects needed to compute the difference equation for the filter
            protected FIRFilterImplementation firFilter = new FIRFilterImplementation(3);
            /// <summary>
            /// Two taps of feedback and three of feedforward, matching the sizes of b and a.
            /// </summary>
            protected IIRFilterImplementation iirFilter = new IIRFilterImplementation(2);

            #endregion

            #region Arrays

            protected double[] a = new double[3], b = new double[2];

            #endregion

            #endregion

            #region Constructors

            /**
             * Instantiate a Lowpass Butterworth Filter with the cutoff
             * frequency to the args specified and for the index and total
             * number of sections for instantiation.
             * 
             * @param cutoffFrequencyHz cutoff frequency in Hertz
             * @param k the "index" of the section in consideration
             * @param n the total "number" of sections
             * @param sampleFrequency is the sample frequency at which the filter is computed in Hz
             */
            public LowpassFilterButterworthSection(double cutoffFrequencyHz, double k,
                     double n, double Fs)
            {

                //prewarping the cutoff frequency for performing the bilinear transform

                double w = 2.0 * Fs * Math.Tan(Math.PI *
                        cutoffFrequencyHz / Fs);

                //for the section in consideration calculating the complex
                //conjugate of the poles
                double p = -1 * Math.Cos((Math.PI *
                        (2.0 * k + n - 1)) / (2 * n));

                //setting the a vector for the transfer function, this arrangement
                //assures that real part of the complex number would be in the denominator
                a[0] = w * w;
                // Numerator w²(1 + 2z⁻¹ + z⁻²) has its double zero at z = -1, which sets the
                // lowpass shape.
                a[1] = 2.0 * w * w;
                a[2] = w * w;

                //setting the b vector
                double k1 = 4.0 * Fs * Fs + 4.0 * Fs * p * w + w * w;
                // Division by -k1 both normalizes the leading denominator term to 1 and flips the
                // sign that IIRFilterImplementation adds back.
                b[0] = (2.0 * w * w - 8.0 * Fs * Fs) / -k1;
                b[1] = (4.0 * Fs * Fs - 4.0 * Fs * p * w + w * w) / -k1;

                //normalizing the gain to unity at DC
                gain = 1.0 / k1;
            }

            #endregion

            #region Low-level/Public Methods

            /** 
             * Computes a single point of input data
             * and returns the filtered result
             * 
             * @param input Input the input value 
             * @return filtered value
             * 
             */
            public double compute(double input)
            {
                //computing the value of the section using the difference equation
                return iirFilter.compute(firFilter.compute(gain * input, a), b);
            }

            #endregion
        }

        #endregion

        #endregion

       #region Butterworth Highpass Filter

        /**
         * This object implements a cascade of HighpassFilterButterworthSection filters
         * by instantiating the filters and then computing the filter section outputs.
         */
        public class HighpassFilterButterworthImplementation
        {
            #region Protected Variables

            #region Objects

            // Array of HighpassFilterButterworthSection objects
            protected HighpassFilterButterworthSection[] section;

            #endregion

            #endregion

            #region Constructors
            /**
             * Constructor.
             * 
             * Instantiate a object containing an array of
             * HighpassFilterButterworthSection filters.
             * 
             * @param cutoffFrequencyHz cutoff frequency in Hertz
             * @param numSections the number of sections comprising the Highpass filter
             * @param sampleFrequency is the sample frequency at which the filter is computed in Hz
             * 
             */
            public HighpassFilterButterworthImplementation(double cutoffFrequencyHz,
                int numSections, double Fs)
            {

                // Instantiate the array of filter section objects
                section = new HighpassFilterButterworthSection[numSections];

                // Initialize each filter section
                for (int sectionIdx = 0; sectionIdx < numSections; sectionIdx++)
                {
                    // As with the lowpass, n is twice the section count so the pole angles span
                    // the full Butterworth set.
                    section[sectionIdx] = new HighpassFilterButterworthSection(cutoffFrequencyHz,
                        sectionIdx + 1, numSections * 2, Fs);

                }
            }

            #endregion

            #region Low-level/Public Methods

            /**
             * Compute the value of the Highpass filter to the args input and return
             * the result
             * @param input the number that the filter is to be applied against
             * @return filtered value
             *
             */
            public double compute(double input)
            {
                double out1 = input;

                // Use each Butterworth filter computation
                // as input to next filter.
                for (int i = 0; i < section.Length; i++)
                {
                    out1 = section[i].compute(out1);
                }

                return out1;
            }

            #endregion

        }





        #region Butterworth Section Inner Class

        /**
         * A section class for the Highpass Butterworth Filter. Instantiate object for
         * each section of the filter.
         */
        public class HighpassFilterButterworthSection
        {
            #region Protected Variables

            #region Doubles

            /// <summary>
            /// Multiplies the input before the numerator terms, which are on the order of 4·Fs².
            /// </summary>
            protected double gain;

            #endregion

            #region Objects

            //objects needed to compute the difference equation for the filter
            protected FIRFilterImplementation firFilter = new FIRFilterImplementation(3);
            /// <summary>
            /// Same difference-equation layout as the lowpass section, so a and b follow the same
            /// sign convention.
            /// </summary>
            protected IIRFilterImplementation iirFilter = new IIRFilterImplementation(2);

            #endregion

            #region Arrays

            protected double[] a = new double[3], b = new double[2];

            #endregion

            #endregion

            #region Constructors

            /**
             * Instantiate a Highpass Butterworth Filter with the cutoff
             * frequency to the args specified and for the index and total
             * number of sections for instantiation.
             * 
             * @param cutoffFrequencyHz cutoff frequency in Hertz
             * @param k the "index" of the section in consideration
             * @param n the total "number" of sections
             * @param sampleFrequency is the sample frequency at which the filter is computed in Hz
             */
            public HighpassFilterButterworthSection(double cutoffFrequencyHz, double k,
                     double n, double Fs)
            {

                //prewarping the cutoff frequency for performing the bilinear transform
                double w = 1.0 / (2.0 * Fs * Math.Tan(Math.PI *
                        cutoffFrequencyHz / Fs));

                //for the section in consideration calculating the complex
                //conjugate of the poles
                double p = -1 * Math.Cos((Math.PI *
                        (2.0 * k + n - 1)) / (2 * n));


                //setting the a vector for the transfer function, this arrangement
                //assures that real part of the complex number would be in the denominator
                a[0] = 4.0 * Fs * Fs;
                // Numerator 4Fs²(1 - 2z⁻¹ + z⁻²) has its double zero at z = 1, which blocks DC.
                a[1] = -8.0 * Fs * Fs;
                a[2] = 4.0 * Fs * Fs;

                //setting the b vector
                double k1 = 4.0 * Fs * Fs + 4.0 * Fs * p / w + 1.0 / (w * w);
                // Here w is the reciprocal of the prewarped frequency, so the terms use 1/w where
                // the lowpass uses w.
                b[0] = (2.0 / (w * w) - 8.0 * Fs * Fs) / -k1;
                b[1] = (4.0 * Fs * Fs - 4.0 * Fs * p / w + 1.0 / (w * w)) / -k1;

                //normalizing the gain to unity at the Nyquist frequency
                gain = 1.0 / k1;

            }

            #endregion

            #region Low-level/Public Methods

            /** 
             * Computes a single point of input data
             * and returns the filtered result
             * 
             * @param input the input value 
             * @return filtered value
             * 
             */
            public double compute(double input)
            {
                //computing the value of the section using the difference equation
                return iirFilter.compute(firFilter.compute(gain * input, a), b);
            }

            #endregion
        }

        #endregion

        #endregion

       #region Butterworth Bandpass Filter

        /**
         * This object implements a bandpass filter by cascading a lowpass
         * and a highpass Butterworth filter.
         */
        public class BandpassFilterButterworthImplementation
        {
            #region Protected Variables

            #region Objects

            // Instances of a cascaded lowpass/highpass filter set
            protected LowpassFilterButterworthImplementation lowpassFilter;
            /// <summary>
            /// Each filter owns separate section state; neither is shared with the other.
            /// </summary>
            protected HighpassFilterButterworthImplementation highpassFilter;

            #endregion
            #endregion

            #region Constructors

            /**
             * Constructor.
             * 
             * Instantiate a object containing a lowpass and a highpass
             * Butterworth filter.
             * 
             * @param bottomFrequencyHz cutoff frequency of highpass in Hertz
             * @param topFrequencyHz cutoff frequency of lowpass in Hertz
             * @param numSections the number of sections comprising the bandpass filter
             * @param sampleFrequency is the sample frequency at which the filter is computed in Hz
             * 
             */
            public BandpassFilterButterworthImplementation(double bottomFrequencyHz,
                    double topFrequencyHz, int numSections, double Fs)
            {
                // Both halves use the same section count, so the two skirts have matching order.
                lowpassFilter = new LowpassFilterButterworthImplementation(topFrequencyHz, numSections, Fs);
                highpassFilter = new HighpassFilterButterworthImplementation(bottomFrequencyHz, numSections, Fs);
            }

            #endregion

            #region Low-level/Public Methods

            /**
             * Compute the value of the bandpass filter to the args input and return
             * the result
             * @param input the number that the filter is to be applied against
             * @return filtered value
             *
             */
            public double compute(double input)
            {
                // Lowpass runs first and highpass second; in exact arithmetic the order would not
                // change the linear result.
                return highpassFilter.compute(lowpassFilter.compute(input));
            }

            #endregion

        }
   
        #endregion
    #endregion

    #endregion
}
