/*
 * Datagram types turn themselves into bytes and fill themselves from received bytes.
 */
namespace CutLincDiscovery
{
    public interface CLDDatagramInterface
    {
        byte[] StreamDatagram();
        bool Compile(byte[] datagram);
    }
}
