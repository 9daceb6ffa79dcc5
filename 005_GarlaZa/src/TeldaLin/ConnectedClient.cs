/*
 * Describes one connected client: cut group, object id and node (defaulting to PAL_NULL and
 * byte.MaxValue), plus bus-master and HMI flags.
 */
using System.ComponentModel.Design;
using TelbeRix;


namespace TeldaLin
{
    public class ConnectedClient
    {
        public byte cutGroup { get; set; }
        public PALOBJECTS ObjectId = PALOBJECTS.PAL_NULL;
        public byte Node = byte.MaxValue;

        public bool isBusMaster = false;
        public bool isHMI = false;
    }
}
