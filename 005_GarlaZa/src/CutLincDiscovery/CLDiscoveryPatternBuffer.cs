/*
 * Empty internal class marked obsolete, with no fields or behaviour.
 */
using System;

namespace CutLincDiscovery
{
    [Obsolete("Class is marked as Deprecated, do not use without review.")]
    class CLDiscoveryPatternBuffer
    {
        public CLDiscoveryPatternBuffer() { }
    }
}
