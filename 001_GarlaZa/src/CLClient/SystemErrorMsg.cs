/*
 * Holds one reported error: id, name, info, source, module, an attached object and the actions
 * taken, defaulting to zero, empty strings, null and NONE.
 */
using System;
using TelbeRix;
using GarraRen;

namespace CLClient
{
    public class SystemErrorMsg
    {
        public UInt64 Id = 0;
        public String Name = "";
        public String Info = "";
        public String Src = "";
        public String Module = "";
        public Object? obj = null;
        public ClModelErrorFlags ActionsTaken = ClModelErrorFlags.NONE;

        public SystemErrorMsg()
        {
        }
    }
}
