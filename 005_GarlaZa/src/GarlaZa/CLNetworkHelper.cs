using System;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;

namespace GarlaZa
{
    public class CLNetworkHelper
    {
        /// <summary>
        /// 4 byte Adapter IP
        /// </summary>
        public byte[] GetAdapterIP(EndPoint ep)
        {
            string[] ConnectionParams = ep.ToString()?.Split(':');
            ConnectionParams = ConnectionParams[0]?.Split('.');
            // One byte per dotted part, so four for a dotted IPv4 address; a part that doesn't
            // parse as 0–255 leaves its byte 0 because TryParse's result is ignored.
            byte[] ip = new byte[ConnectionParams.Length];
            for (var i = 0; i < ip.Length; i++)
                byte.TryParse(ConnectionParams[i], out ip[i]);
            return ip;
        }

        /// <summary>
        /// 4 byte net mask for current adapter
        /// </summary>
        public byte[] GetIPv4Mask(EndPoint ep)
        {
            var connEndpoint = ep.ToString()?.Split(':');
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Only Ethernet and Wi-Fi adapters that are up are searched; the same pair of
                // filters opens the other endpoint- and MAC-based scans.
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    // The endpoint's host text is compared with each IPv4 unicast address as a
                    // string; the first matching adapter address supplies the mask.
                    if(connEndpoint?[0] == ipInfo.Address.ToString())
                    {
                        return ipInfo.IPv4Mask.GetAddressBytes();
                    }
                }
            }
            // A miss yields a one-byte array instead of four bytes, so the length tells a caller
            // the lookup failed.
            return new byte[1];
        }

        /// <summary>
        /// Returns the names of the up Ethernet and Wi-Fi adapters in enumeration order, or an
        /// empty array when none qualify.
        /// </summary>
        public string[] GetAllAdapters()
        {
            var adapters = new List<string>();
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                adapters.Add(networkInterface.Name);
            }
            return adapters.ToArray();
        }

        /// <summary>
        /// 6 Bytes (00-01-02-03-04-05)
        /// </summary>
        public string GetAdapterName(byte[] mac)
        {
            string name = "";            
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                // Compares the whole MAC byte for byte; the loop doesn't stop on a hit, so if
                // several adapters match, the last one's name is returned, and no match leaves the
                // empty string.
                if (networkInterface.GetPhysicalAddress().GetAddressBytes().SequenceEqual(mac))
                {
                    name = networkInterface.Name;
                }
            }
            return name;
        }

        /// <summary>
        /// Return 6 byte local mac address
        /// </summary>
        public byte[] GetLocalMac(string adapterName)
        {
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    // Prefix match: "Ethernet" also matches "Ethernet 2", and an empty adapterName
                    // matches every adapter. The test sits inside the address loop, so only
                    // adapters with at least one IPv4 address can match, and the first in
                    // enumeration order wins.
                    if (networkInterface.Name.StartsWith(adapterName))
                    {
                        return networkInterface.GetPhysicalAddress().GetAddressBytes();
                    }
                }
            }
            // A miss returns a one-byte array, not six bytes.
            return new byte[1];
        }

        /// <summary>
        /// Return 6 byte local mac address
        /// </summary>
        public byte[] GetLocalMac(EndPoint ep)
        {
            // Same host-text matching as GetIPv4Mask, but the matching adapter's MAC is returned.
            var connEndpoint = ep.ToString()?.Split(':');
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    if (connEndpoint?[0] == ipInfo.Address.ToString())
                    {
                        return networkInterface.GetPhysicalAddress().GetAddressBytes();
                    }
                }
            }
            return new byte[1];
        }

        /// <summary>
        /// Return 6 byte local mac address
        /// </summary>
        public byte[] GetLocalMac(TcpClient client)
        {
            // If the client, its socket or its local endpoint is null, connEndpoint is null,
            // connEndpoint?[0] is null, no address compares equal, and the one-byte result is
            // returned.
            var connEndpoint = client?.Client?.LocalEndPoint?.ToString()?.Split(':');
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    if (connEndpoint?[0] == ipInfo.Address.ToString())
                    {
                        return networkInterface.GetPhysicalAddress().GetAddressBytes();
                    }
                }
            }
            return new byte[1];
        }

        /// <summary>
        /// Reports the DHCP flag of the adapter owning the endpoint's IPv4 address; false also
        /// means no adapter matched, so false alone doesn't prove a static address.
        /// </summary>
        public bool IsDhcpEnabled(EndPoint ep)
        {
            var connEndpoint = ep.ToString()?.Split(':');
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                if (networkInterface.OperationalStatus != OperationalStatus.Up) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    if (connEndpoint?[0] == ipInfo.Address.ToString())
                    {
                        return networkInterface.GetIPProperties().GetIPv4Properties().IsDhcpEnabled;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// No up check here, so a down adapter whose name starts with adapterName can still supply
        /// its first IPv4 address; an empty string means no match.
        /// </summary>
        public string GetAdapterIP(string adapterName)
        {
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    if (networkInterface.Name.StartsWith(adapterName))
                    {
                        return ipInfo.Address.ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the first IPv4 unicast address of the first Ethernet or Wi-Fi adapter that has
        /// one, whatever its operational status, or an empty string.
        /// </summary>
        public string GetFirstLanAdapterIP()
        {
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                foreach (var ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (ipInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    return ipInfo.Address.ToString();
                }
            }
            return "";
        }

        public string GetGateWayIP(string adapterName)
        {
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211) continue;
                foreach (var gatewayInfo in networkInterface.GetIPProperties().GatewayAddresses)
                {
                    if (gatewayInfo.Address.AddressFamily != AddressFamily.InterNetwork) continue;
                    if (networkInterface.Name.StartsWith(adapterName))
                    {
                        return gatewayInfo.Address.ToString();
                    }
                }
            }
            return "0.0.0.0";
        }
    }
}
