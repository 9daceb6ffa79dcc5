// Stand-in for the Burny CNC's own end of RallaVel's links: it sends ACM frames into RallaVel's
// ACM pipe as the CNC does, and reads the shared memory regions "CC1" (chart values) and "EC1"
// (echo flags) that RallaVel writes for the CNC.
//
//   BurnyStubs.exe send [pipe=BurnyACM] ID=DATA ... [raw=AA,00,01,03,00,C8 ...]   (more on stdin)
//   BurnyStubs.exe cc1
//   BurnyStubs.exe ec1
//
// ID and DATA are numbers (0x.. for hex). A frame is 0xAA, 0, from 1, ID, DATA high, DATA low.
using System;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.IO.Pipes;

namespace BurnyStubs
{
    /// <summary>
    /// Layout of "CC1" as the CNC reads it.
    /// </summary>
    public struct CAP_CutProcess
    {
        public int new_data_flag;
        public int material;
        public double thickness;
        public int amps;
        public int chart_id;
        public int amps_duplicate;
        public int preflow_gas_type;
        public int preflow_gas_type_duplicate;
        public int plasma_gas_type;
        public int shield_gas_type;
        public int preflow_gas_psi;
        public int shield_gas_psi_duplicate;
        public int plasma_gas_psi;
        public int shield_gas_psi;
        public int zero_a;
        public int zero_b;
        public int arc_volts;
        public double torch_distance;
        public int cut_speed;
        public double pierce_height;
        public int pierce_height_factor;
        public double pierce_delay;
        public double kerf;
        public int corner_current_percent;
        public double transfer_height;
    }

    /// <summary>
    /// Layout of "EC1" as the CNC reads it.
    /// </summary>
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

    /// <summary>
    /// The CNC's client end of the ACM pipe.
    /// </summary>
    public class AcmPipeSender : IDisposable
    {
        public const string DefaultPipe = "BurnyACM";
        private NamedPipeClientStream pipe;

        public AcmPipeSender(string name, int timeout)
        {
            pipe = new NamedPipeClientStream(".", name, PipeDirection.InOut);
            pipe.Connect(timeout);
        }

        public static byte[] Frame(int id, int data)
        {
            return new byte[] { 0xAA, 0, 1, (byte)id, (byte)(data >> 8), (byte)data };
        }

        public void Send(byte[] frame)
        {
            pipe.Write(frame, 0, frame.Length);
            pipe.Flush();
        }

        public void Send(int id, int data)
        {
            Send(Frame(id, data));
        }

        public void Dispose()
        {
            pipe.Dispose();
        }
    }

    /// <summary>
    /// Opens the regions RallaVel writes: a named map on Windows, the file of that name in /dev/shm
    /// on Linux (as RallaVel maps it there).
    /// </summary>
    public static class CncSharedMem
    {
        public static T Read<T>(string name) where T : struct
        {
            int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
            MemoryMappedFile map = Environment.OSVersion.Platform == PlatformID.Unix
                ? MemoryMappedFile.CreateFromFile(Path.Combine("/dev/shm", name), FileMode.Open, null, 0)
                : MemoryMappedFile.OpenExisting(name);
            using (map)
            using (MemoryMappedViewAccessor view = map.CreateViewAccessor(0, size))
            {
                view.Read(0, out T value);
                return value;
            }
        }
    }

    static class Program
    {
        static int Number(string s)
        {
            s = s.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.Parse(s.Substring(2), NumberStyles.HexNumber);
            return int.Parse(s);
        }

        static void Print(object record)
        {
            foreach (var f in record.GetType().GetFields())
                Console.WriteLine("{0} = {1}", f.Name, f.GetValue(record));
        }

        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: BurnyStubs send [pipe=NAME] ID=DATA ... [raw=AA,00,..] | cc1 | ec1");
                return 2;
            }
            try
            {
                if (args[0] == "cc1")
                {
                    Print(CncSharedMem.Read<CAP_CutProcess>("CC1"));
                    return 0;
                }
                if (args[0] == "ec1")
                {
                    Print(CncSharedMem.Read<CAP_ECHO_DATA>("EC1"));
                    return 0;
                }
                string name = AcmPipeSender.DefaultPipe;
                foreach (string a in args)
                {
                    if (a.StartsWith("pipe=")) name = a.Substring(5);
                }
                using (AcmPipeSender sender = new AcmPipeSender(name, 2000))
                {
                    // The frames of the command line, then those of each line of standard input
                    // until it ends; the pipe stays connected meanwhile, as the CNC keeps it.
                    string[] tokens = args;
                    int first = 1;
                    while (tokens != null)
                    {
                        for (int i = first; i < tokens.Length; i++)
                        {
                            string[] kv = tokens[i].Split('=');
                            byte[] f;
                            if (kv[0] == "pipe")
                                continue;
                            else if (kv[0] == "raw")
                                f = Array.ConvertAll(kv[1].Split(','), b => (byte)int.Parse(b, NumberStyles.HexNumber));
                            else
                                f = AcmPipeSender.Frame(Number(kv[0]), Number(kv[1]));
                            sender.Send(f);
                            Console.WriteLine("sent " + BitConverter.ToString(f));
                        }
                        string line = Console.In.ReadLine();
                        tokens = line == null ? null : line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        first = 0;
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
