// Stand-in for BurnyPlasmaInterface.INOVA_PARAMS, the Burny CNC's record of height-control values
// handed to its serial link servers. Only the fields RallaVel fills.
namespace BurnyPlasmaInterface
{
    /// <summary>
    /// Arc volts in 1/100 V, heights in 1/1000 inch, times in ms.
    /// </summary>
    public struct INOVA_PARAMS
    {
        public ushort THC_ARC_VOLTS;
        public ushort THC_PIERCE_HGT;
        public ushort THC_PROCESS_HGT;
        public ushort THC_TRANSFER_HGT;
        public ushort THC_PIERCE_TIME;
        public ushort THC_MOTION_DELAY;
    }
}
