/*
 * Declares the layout of the echo region that SharedMem maps as "EC1" and reads through a
 * CAP_ECHO_ENDPOINTS pointer, so field order and types fix each value's byte offset.
 */
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Collections.Concurrent;
namespace SyveNia
{
    public struct CAP_ECHO_DATA
    {
        public uint bEOnChangeState;
        public byte bEPlasmaStart;
        public byte bETACInput;
        public byte bEIHSControl;
        public byte bEIHSState1;
        public byte bEUsingFL300;
        public double bEAppErr;
        public uint DI_Bank0_U32;
        public uint bEHeightControl;
        public byte bEProhibitStart;
        public byte bFinelineReady;
    }
    public struct CAP_ECHO_ENDPOINTS
    {
        public CAP_ECHO_DATA config;
    }
}
