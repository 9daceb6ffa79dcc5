using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace SyveNia
{
    /// <summary>
    /// Opens the ACM pipe that the Burny CNC writes to, and turns each frame that PipesTask puts in
    /// its input queue into an AcmMessage on AcmMessageQueue, which BurnyApi works through.
    /// </summary>
    [ComVisible(false)]
    public class BurnyAcmHandler
    {
        /// <summary>
        /// The name the CNC opens the pipe by.
        /// </summary>
        public const string ACM_PIPE_NAME = "BurnyACM";

        public ConcurrentQueue<AcmMessage> AcmMessageQueue { get; set; } = new ConcurrentQueue<AcmMessage>();
        public Action<string> ServiceLogHandler { get; set; } = (string s) => { };

        private PipesTask AcmPipe;
        /// <summary>
        /// The material codes of the CNC are those of the chart adapter's MaterialMap.
        /// </summary>
        private BurnyChartAdapter Codes = new BurnyChartAdapter();

        public BurnyAcmHandler()
        {
            AcmPipe = new PipesTask(NewAcmData);
            char[] name = ACM_PIPE_NAME.ToCharArray();
            // 0 means listening; the CNC may connect at any time after this.
            if (AcmPipe.OpenPipe(name, name.Length) != 0)
            {
                Console.WriteLine("BurnyAcmHandler> Unable to open pipe " + ACM_PIPE_NAME);
            }
        }

        /// <summary>
        /// Runs on the pipe's reader each time a frame is queued, and takes every frame waiting.
        /// </summary>
        private void NewAcmData()
        {
            while (PipesTask.InputQueue.TryDequeue(out AcmEncapsulatedData rdo))
            {
                AcmMessage m = ToAcmMessage(rdo);
                AcmMessageQueue.Enqueue(m);
            }
        }

        /// <summary>
        /// Material codes become the material's chart name, and an unknown code "(X)=code". Gas codes
        /// are Enumerations.GasType. Pressures arrive in tenths, so 725 gives 72.5.
        /// </summary>
        public AcmMessage ToAcmMessage(AcmEncapsulatedData rdo)
        {
            AcmMessage m = new AcmMessage() { message = rdo.MessageID };
            switch (rdo.MessageID)
            {
                case AcmMessageEnum.SET_MATERIAL:
                    m.data = Codes.MaterialMap.ContainsKey((Int16)rdo.Data) ? Codes.MaterialMap[(Int16)rdo.Data] : "(X)=" + rdo.Data.ToString();
                    break;
                case AcmMessageEnum.SET_PLASMA_GAS:
                case AcmMessageEnum.SET_SHIELD_GAS:
                    m.data = ConvertGas(rdo.Data);
                    break;
                case AcmMessageEnum.SET_PLASMA_PSI:
                case AcmMessageEnum.SET_SHIELD_PSI:
                    m.data = rdo.Data / 10.0;
                    break;
                default:
                    m.data = rdo.Data;
                    break;
            }
            return m;
        }

        /// <summary>
        /// Names as the charts write them; a code outside GasType stays a number.
        /// </summary>
        private string ConvertGas(ushort gas)
        {
            switch ((Enumerations.GasType)gas)
            {
                case Enumerations.GasType.GT_N2: return "N2";
                case Enumerations.GasType.GT_O2: return "O2";
                case Enumerations.GasType.GT_H17: return "H17";
                case Enumerations.GasType.GT_Air: return "Air";
                case Enumerations.GasType.GT_Argon: return "Ar";
                default: return gas.ToString();
            }
        }
    }
}
