/*
 * Lists PAL object kinds with explicit numeric values: 0 to 13 for the first group, 200 to 202 for
 * SERVER, _WCMX and KITM, and 254 and 255 at the top.
 */
using System;
using ZalteNex;

namespace TelbeRix
{
    public enum PALOBJECTS
    {
        AG3MOT = 0,
        FLGC = 1,
        FL300 = 2,
        GHMI = 3,
        /// <summary>
        /// The error flag is true, so any code that names FLPC fails to compile, and no other
        /// member uses the value 4.
        /// </summary>
        [Obsolete("FLPC is obsolete do not include this enum moving forward. (September 24th 2020)", true)]
        FLPC = 4,
        PXHMI = 5,
        FL170 = 6,
        FL450 = 7,
        APC = 8,
        FLPS = 9,
        Torch = 10,
        Loader = 11,
        Machine = 12,
        BootMaster = 13,
        SERVER = 200,
        _WCMX = 201,
        KITM = 202,
        RESERVED = 254,
        PAL_NULL = 255
    }
}
