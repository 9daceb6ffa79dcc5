using System;
using ZalteNex;

namespace GarlaZa
{
    /// <summary>
    /// Forward Routing Request Record is an entry for a forward routing table
    /// The basic logic of this object is to register an address with the server for
    /// which nodes tried to request (GET) the value of which nodes are a part of the local
    /// nodes address map.  Essentially a routing record requests low level routing information
    /// and the destination for that information should it exist.
    /// 
    /// Source Nodes with addresses in Target Node range up for the routing record
    /// Target Nodes with addresses requested by the source node reply to the routing record
    /// 
    /// Routing records should be pinged periodically to keep them up to date. Three no replies
    /// and a routing record should be removed.  
    /// 
    /// Multiple matching records are acceptable, be aware that this could create issues for
    /// underlying message passing.  May revisit this in future.
    /// </summary>
    public class ForwardRoutingRequestRecord
    {
        /// <summary>
        /// The Target Node of the routing request.
        /// Mask to secure this appropriately.
        /// </summary>
        public byte TargetNode
        {
            // 0xFF is the unset marker. It lies outside the five-bit node field (0 to 31) used by
            // frame headers.
            get; set;
        } = 0xFF;
        /// <summary>
        /// A Secondary node where this request originated from. 
        /// i.e. which node originally outputted this request.
        /// </summary>
        public byte RoutOwnerNode
        {
            // Same unset marker as TargetNode.
            get; set;
        } = 0xFF;
        /// <summary>
        /// Which address is to be associated with this routing request.
        /// </summary>
        public UInt16 Address
        {
            // 0xFFFF is the unset marker, above 0x7FF, the largest address a frame header can
            // carry.
            get; set;
        } = 0xFFFF;
    }

}
