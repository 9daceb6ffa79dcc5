/*
 * An empty obsolete class with only a parameterless constructor and no state.
 */
using System;

namespace CutLincDiscovery
{
    [Obsolete("Class is marked as Deprecated, do not use without review.", false)]
    class CLDiscoveryPatternBuffer
    {
        public CLDiscoveryPatternBuffer() 
        { 
        
        }
    }
}
