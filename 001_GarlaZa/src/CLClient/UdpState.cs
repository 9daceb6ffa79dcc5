/*
 * Pairs a UdpClient with a remote IPEndPoint; as a struct, copies share the client.
 */
using System.Net;
using System.Net.Sockets;

namespace CLClient
{
    public struct UdpState
    {
        public UdpClient Client;
        public IPEndPoint EndPoint;
    }
}
