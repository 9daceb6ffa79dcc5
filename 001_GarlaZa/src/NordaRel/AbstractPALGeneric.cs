/*
 * Defines a generic field wrapper that holds one payload and an optional change callback. Each
 * concrete subclass fixes that payload to AbstractPalData of one numeric type, from byte and sbyte
 * through float and double.
 */
using System;
using ZalteNex;

namespace NordaRel
{
    public abstract class ClField<T>
    {
        public T PalData;

        /// <summary>
        /// This stays null until a handler is assigned, so any code raising it must check for null
        /// first.
        /// </summary>
        public System.Action<T> Changed = null;
    }

    public class CLByteField : ClField<AbstractPalData<byte>>
    {

    }

    public class CLSByteField : ClField<AbstractPalData<sbyte>>
    {

    }

    public class CLUShortField : ClField<AbstractPalData<UInt16>>
    {

    }

    public class CLShortField : ClField<AbstractPalData<Int16>>
    {

    }

    public class CLUIntField : ClField<AbstractPalData<UInt32>>
    {

    }

    public class CLIntField : ClField<AbstractPalData<Int32>>
    {

    }

    public class CLULongField : ClField<AbstractPalData<UInt64>>
    {

    }

    public class CLLongField : ClField<AbstractPalData<Int64>>
    {

    }

    public class CLFloatField : ClField<AbstractPalData<float>>
    {

    }

    public class CLDoubleField : ClField<AbstractPalData<double>>
    {

    }
}
