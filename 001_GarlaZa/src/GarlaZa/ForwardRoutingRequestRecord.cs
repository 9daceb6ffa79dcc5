/*
 * Holds a target node, route-owner node and address, each starting at its type's maximum.
 */
namespace GarlaZa
{
    public class ForwardRoutingRequestRecord
    {
        public byte TargetNode { get; set; } = 255;
        public byte RoutOwnerNode { get; set; } = 255;
        public ushort Address { get; set; } = 65535;
        
    }
}
