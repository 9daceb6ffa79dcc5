using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CLClient;
using GarraRen;

using NamedPipes;

namespace SyveNia
{
    [ComVisible(false)]
    public interface HostControl
    {
        FineLineAVM VM { get; }
        Mutex AppMutex { get; set; }
        bool Initialized { get; set; }
        Control MarkingSelectControl { get; set; }
        Control CuttingSelectControl { get; set; }
        void UpdateHostData();
        void UpdateHostData(GarraRen.ChartCutRecord cutData, GarraRen.ChartMarkRecord markData,
            string CutTransferHeight, string MarkTransferHeight, bool isMetric, CLClient.FineLineAVM vm);
        void UpdateForMarking();
        void UpdateForCutting();
        void CleanUpMemeory();
        /// <summary>
        /// The handler receives the same record, height and unit arguments as the longer
        /// UpdateHostData overload, minus the view model.
        /// </summary>
        FineLineAVM Initilize(Action<string> ServiceLog, Action<GarraRen.ChartCutRecord, GarraRen.ChartMarkRecord, string, string, bool> foundRecordHandler);
        void TicProcessor(bool isError);
    }

    /// <summary>
    /// Values are distinct powers of two so options can be OR-ed into one mask; a new option takes
    /// the next free bit, 32.
    /// </summary>
    public enum IgnoreWorkflow
    {
        IGNORE_STATUS_AUTO_MAXIMIZE = 1,
        IGONRE_STATUS_AUTO_MINIMIZE = 2,
        ALLOW_LANGUAGE_CREATION = 4,
        ALLOW_SHORT_PURGE = 8,
        ALLOW_ENG_ACCESS = 16
    }

    /// <summary>
    /// Defines the Plate Data commands that the operator interface command handler must support.
    /// </summary>
    [ComVisible(false)]
    public enum InovaRS422
    {
        /// <summary>
        /// These are the serial command codes, so renumbering breaks the link; declaration order
        /// does not follow code order.
        /// </summary>
        PIERCE_TIME = 225,
        ARC_VOLTS = 226,
        PIERCE_HEIGHT = 227,
        TRANSFER_HEIGHT = 224,
        CONFIRM_ARC_VOLTS = 237,

        CUT_HEIGHT = 229
    }

    [ComVisible(false)]
    public enum SmartHCRS422
    {
        /// <summary>
        /// Each value matches the number in its name, and 0 is kept for an invalid command.
        /// </summary>
        CMD50_0_INVALID_COMMAND = 0,
        CMD50_1_CUT_HEIGHT = 1,
        CMD50_2_PIERCE_HEIGHT = 2,
        CMD50_3_ARC_VOLTS_SP = 3,
        CMD50_4_RETRACT_MODE = 4,
        CMD50_5_AUTO_MAN_MODE = 5,
        CMD50_6_IHS_MODE = 6,
        CMD50_7_PIERCE_COUNT_LIMIT = 7,
        CMD50_8_PRESET1 = 8,
        CMD50_9_PRESET2 = 9,
        CMD50_10_IHS_SPEED = 10,
        CMD50_11_VHC_MAX_SPEED = 11,
        CMD50_12_IHS_ZONE_HEIGHT = 12,
        CMD50_13_DRIVE_AMP_LIMIT = 13,
        CMD50_14_FOLL_ERR_LIMIT = 14,
        CMD50_15_ARCTRANSFERHEIGHT = 15,
        CMD50_16_VHC_PGAIN = 16,
        CMD50_17_VOLTSPERTICK = 17,
        CMD50_18_MAX_JOG_ACCEL = 18,
        CMD50_19_IHS_OFFSET = 19,
        CMD50_20_PIERCE_HT_HOLDTIME = 20,
        CMD50_200_START_LOG = 200,    // Start logging in Control Interface
        CMD50_201_STOP_LOG = 201      // Stop Logging in Control Interface
    }
}

namespace NamedPipes
{
    public delegate void DelegateMessage(string Reply);
}
