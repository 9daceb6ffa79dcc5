using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using ZalteNex;
using System.Timers;


namespace GarlaZa
{
    public class CLNetworkHelper
    {
        /// <summary>
        /// This method returns the IP address bytes of the given EndPoint
        /// </summary>
        /// <param name="ep"></param>
        /// <returns></returns>
        public byte[] GetAdapterIP(EndPoint ep)
        {
            String ipport = ep.ToString();
            string[] ipparts = ipport?.Split(':');
            ipparts = ipparts[0]?.Split('.');
            // The array length follows the number of dot-separated parts, so it is four only for
            // dotted IPv4 text.
            byte[] adapterIp = new byte[ipparts.Length];
            for (int i = 0; i < adapterIp.Length; ++i)
            {
                // A part that does not parse as 0-255 leaves its byte at 0 rather than failing the
                // call.
                byte.TryParse(ipparts[i], out adapterIp[i]);
            }
            return adapterIp;
        }

        /// <summary>
        /// This method returns the IPv4 mask of the local adapter that holds the address of the EndPoint
        /// </summary>
        /// <param name="ep"></param>
        /// <returns></returns>
        public byte[] GetIPv4Mask(EndPoint ep)
        {
            String ipport = ep.ToString();
            // ipparts[0] is the address part of "address:port" and is compared below as exact text
            // with IPAddress.ToString().
            string[] ipparts = ipport?.Split(':');
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            // IPv6 addresses are skipped, so only an IPv4 endpoint can ever match.
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                if (ipparts?[0] == ip.Address.ToString())
                                {
                                    // The mask bytes come straight from the matched address, e.g.
                                    // a /24 network gives {255,255,255,0}.
                                    byte[] retVal = ip.IPv4Mask.GetAddressBytes();
                                    return retVal;
                                }
                            }
                        }
                    }
                }
            }
            // A single zero byte marks "no adapter owns this address"; callers can tell it from a
            // real four-byte mask by its Length.
            byte[] rVal = new byte[1];
            return rVal;
        }

        /// <summary>
        /// Lists the names of every up Ethernet or Wi-Fi adapter in enumeration order; the array is
        /// empty when none qualify, and adapters without IPv4 addresses are still included.
        /// </summary>
        public string[] GetAllAdapters()
        {
            var retVal = new List<string>();

            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        retVal.Add(adapter.Name);
                    }
                }
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Finds the adapter whose physical address equals mac byte for byte; the loop does not
        /// stop at a match, so if several adapters share the MAC the last one enumerated wins, and
        /// "" means no match.
        /// </summary>
        public string GetAdapterName(byte[] mac)
        {
            string retVal = "";
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        var adapterPhysicalAddress = adapter.GetPhysicalAddress();
                        byte[] adapterBaseMac = adapterPhysicalAddress.GetAddressBytes();
                        // SequenceEqual also compares lengths, so a one-byte not-found MAC from
                        // GetLocalMac never matches a real six-byte address.
                        if (adapterBaseMac.SequenceEqual(mac))
                        {
                            retVal = adapter.Name;
                        }
                    }
                }
            }
            return retVal;
        }


        /// <summary>
        /// Matches adapter names by prefix, so "Ethernet" also selects "Ethernet 2", and an empty
        /// name selects the first qualifying adapter. The adapter must be up and hold at least one
        /// IPv4 unicast address.
        /// </summary>
        public byte[] GetLocalMac(string adapterName)
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                // The name test sits inside the address loop, so an adapter with
                                // no IPv4 address is never returned even when its name matches.
                                if (adapter.Name.StartsWith(adapterName))
                                {
                                    var adapterPhysicalAddress = adapter.GetPhysicalAddress();
                                    byte[] adapterBaseMac = adapterPhysicalAddress.GetAddressBytes();
                                    return adapterBaseMac;
                                }
                            }
                        }
                    }
                }
            }
            // Same one-byte not-found marker as the other MAC and mask lookups.
            byte[] rVal = new byte[1];
            return rVal;
        }

        /// <summary>
        /// This method returns MAC using EndPoint that comes from UdpReceiveResult.RemoteEndPoint
        /// </summary>
        /// <param name="ep"></param>
        /// <returns></returns>
        public byte[] GetLocalMac(EndPoint ep)
        {
            // Uses the same address-text match as GetIPv4Mask and returns the MAC of the local
            // adapter that owns the endpoint's IPv4 address.
            String ipport = ep.ToString();
            string[] ipparts = ipport?.Split(':');
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                if (ipparts?[0] == ip.Address.ToString())
                                {
                                    var adapterPhysicalAddress = adapter.GetPhysicalAddress();
                                    byte[] adapterBaseMac = adapterPhysicalAddress.GetAddressBytes();
                                    return adapterBaseMac;
                                }
                            }
                        }
                    }
                }
            }
            byte[] rVal = new byte[1];
            return rVal;
        }


        /// <summary>
        /// This method returns MAC using the local EndPoint of the TcpClient
        /// </summary>
        /// <returns></returns>
        public byte[] GetLocalMac(TcpClient client)
        {
            // Any null in the chain (no client, no socket, no local endpoint) leaves ipparts null,
            // so ipparts?[0] never equals an address and the one-byte fallback is returned.
            String ipport = client?.Client?.LocalEndPoint?.ToString();
            string[] ipparts = ipport?.Split(':');
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                if (ipparts?[0] == ip.Address.ToString())
                                {
                                    var adapterPhysicalAddress = adapter.GetPhysicalAddress();
                                    byte[] adapterBaseMac = adapterPhysicalAddress.GetAddressBytes();
                                    return adapterBaseMac;
                                }
                            }
                        }
                    }
                }
            }
            byte[] rVal = new byte[1];
            return rVal;
        }

        /// <summary>
        /// False means either that DHCP is off on the matching adapter or that no up Ethernet or
        /// Wi-Fi adapter holds the endpoint's IPv4 address; callers cannot tell the two apart.
        /// </summary>
        public Boolean IsDhcpEnabled(EndPoint ep)
        {
            Boolean retVal = false;
            String ipport = ep.ToString();
            string[] ipparts = ipport?.Split(':');
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork &&
                                ipparts?[0] == ip.Address.ToString())
                            {
                                // Returns as soon as the first adapter owning the address is
                                // found.
                                return adapter.GetIPProperties().GetIPv4Properties().IsDhcpEnabled;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// This method returns IP Addrtess for given adpater name
        /// </summary>
        /// <param name="adapterName"></param>
        /// <returns></returns>
        public string GetAdapterIP(string adapterName)
        {
            // Unlike the MAC lookups, this does not require the adapter to be up. It returns the
            // first IPv4 address of the first adapter whose name starts with adapterName, or ""
            // when none does.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            if (adapter.Name.StartsWith(adapterName))
                            {
                                return ip.Address.ToString();
                            }
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// This method returns the IPv4 Address of the first LAN adapter
        /// </summary>
        /// <returns></returns>
        public string GetFirstLanAdapterIP()
        {
            // Takes the first IPv4 unicast address of the first Ethernet or Wi-Fi adapter in
            // enumeration order, whether or not that adapter is up; "" if there is none.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    foreach (var ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            return ip.Address.ToString();
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// This method returns the gateway IP Address for given adpater name
        /// </summary>
        /// <param name="adapterName"></param>
        /// <returns></returns>
        public string GetGateWayIP(string adapterName)
        {
            // Matches the adapter by name prefix like GetAdapterIP(string) and also ignores
            // operational status.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    foreach (GatewayIPAddressInformation ip in adapter.GetIPProperties().GatewayAddresses)
                    {
                        // IPv6 gateways are skipped, so an adapter with only an IPv6 gateway falls
                        // through to the next adapter.
                        if (ip.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                        if (adapter.Name.StartsWith(adapterName))
                        {
                            // First IPv4 gateway in list order.
                            return ip.Address.ToString();
                        }
                    }
                }
            }
            return "0.0.0.0";
        }

    }
}
