// Stand-in for the plant's field devices - gas console FLGC, power supplies FL300/FL170/FL450, APC,
// torch - which can't be had here. Runs one DeviceNode per TYPE MAC NODE triple on the plant network
// adapter and shares one discovery listener between them. Commands read from standard input let a
// node write or read a field through the server:
//   write FROM TO FIELD VALUE   (FROM = TO changes the node's own value and reports it)
//   read FROM TO FIELD
// FIELD is a field name of the target's PAL (with or without its _U16-style suffix) or its number.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using CutLincDiscovery;
using GarlaZa;
using TelbeRix;

namespace DeviceNodes
{
    public static class Program
    {
        private static byte[] ParseMac(string text)
        {
            string[] parts = text.Split(':', '-');
            if (parts.Length != 6)
                throw new FormatException($"MAC {text} must have six parts");
            return parts.Select(p => Convert.ToByte(p, 16)).ToArray();
        }

        public static int Main(string[] args)
        {
            string adapter = "CutLinc";
            List<string> specs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--adapter" && i + 1 < args.Length)
                    adapter = args[++i];
                else
                    specs.Add(args[i]);
            }
            if (specs.Count == 0 || specs.Count % 3 != 0)
            {
                Console.WriteLine("Usage: DeviceNodes.exe [--adapter NAME] TYPE MAC NODE [TYPE MAC NODE ...]");
                Console.WriteLine("  e.g. DeviceNodes.exe FLGC 02:00:00:00:00:01 1 FL300 02:00:00:00:00:02 2");
                return 1;
            }
            string ip = new CLNetworkHelper().GetAdapterIP(adapter);
            if (ip.Equals(""))
            {
                Console.WriteLine($"No IPv4 address on adapter {adapter}.");
                return 2;
            }

            CLDiscoveryListener listener = new CLDiscoveryListener(IPAddress.Parse(ip));
            List<DeviceNode> nodes = new List<DeviceNode>();
            DeviceNode console = null;
            for (int i = 0; i < specs.Count; i += 3)
            {
                PALOBJECTS type;
                if (!Enum.TryParse(specs[i], true, out type) || !Enum.IsDefined(typeof(PALOBJECTS), type))
                {
                    Console.WriteLine($"Unknown object type {specs[i]}.");
                    return 1;
                }
                byte[] mac = ParseMac(specs[i + 1]);
                DeviceNode node = new DeviceNode(type, specs[i].ToUpperInvariant(), mac, byte.Parse(specs[i + 2]), adapter, IPAddress.Parse(ip), listener.OutputPacketQueue.Enqueue);
                // A gas console is wired to the power supplies and APC that follow it on the command
                // line, and names them in its pair datagrams.
                if (type == PALOBJECTS.FLGC)
                    console = node;
                else if (console != null && (type == PALOBJECTS.FL170 || type == PALOBJECTS.FL300 || type == PALOBJECTS.FL450 || type == PALOBJECTS.APC))
                    console.Paired.Add(mac);
                nodes.Add(node);
                Console.WriteLine($"{node.Name} {specs[i + 1]} node {node.Node} on {adapter} ({ip})");
            }

            new Thread(() =>
            {
                byte[] datagram;
                while (true)
                {
                    while (listener.InputPacketQueue.TryDequeue(out datagram))
                    {
                        foreach (DeviceNode node in nodes)
                        {
                            try { node.OnDatagram(datagram); }
                            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                        }
                    }
                    Thread.Sleep(1);
                }
            }) { IsBackground = true }.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                byte from, to;
                DeviceNode node = (w.Length >= 4 && byte.TryParse(w[1], out from)) ? nodes.Find(n => n.Node == from) : null;
                try
                {
                    if (node != null && byte.TryParse(w[2], out to) && w[0] == "write" && w.Length == 5)
                        node.Write(to, w[3], w[4]);
                    else if (node != null && byte.TryParse(w[2], out to) && w[0] == "read" && w.Length == 4)
                        node.Read(to, w[3]);
                    else if (w.Length > 0)
                        Console.WriteLine("Commands: write FROM TO FIELD VALUE | read FROM TO FIELD (FROM is a node of this program)");
                }
                catch (FormatException ex) { Console.WriteLine(ex.Message); }
                catch (OverflowException ex) { Console.WriteLine(ex.Message); }
            }
            // Standard input closed (started in the background): the nodes run on until killed.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
