using ZalteNex;
using System;

namespace NordaRel
{
    /// <summary>
    /// T is the payload type of the AbstractPalData that the registered callback receives.
    /// </summary>
    public interface ApplicationInterface<T>
    {
        /*  Networked Applications Register this before the first tick. */
        bool Register(UInt16 Address, Action<AbstractPalData<T>> Method);
    }
}
