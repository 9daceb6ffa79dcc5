// Stand-in for VMDPlasmaInterface.IVMD, the interface through which a VMD controller hosts a plasma
// HMI: it starts the HMI, parents its window, reads and writes cut chart parameters by id and hands
// over its job parameters. Only the members SeltaLia's HostControlForVMD implements.
using System;

namespace VMDPlasmaInterface
{
    public interface IVMD
    {
        /// <summary>
        /// Called by the HMI with a message id when the host should (re)read the chart values.
        /// </summary>
        Action<int> UpdateCutCharts { get; set; }

        int PlasmaType { get; set; }

        void RunProgramVMD(string vmd_exe_dir, out string message, out IntPtr handle, bool isDemo);

        IntPtr GetHandle();

        void SetNewParent(int new_parent, bool show);

        void ShowScreen(bool show);

        void Shutdown();

        bool GetParameter(int generic_param, ref ushort value);

        bool GetParameter(int generic_param, ref double value);

        void SetParameter(int generic_param, ushort value);

        void SetParameter(int generic_param, double value);

        /// <summary>
        /// MCT is the host's job record (ACM_PARAMS), boxed.
        /// </summary>
        void SetAutomaticParameters(object MCT);

        ushort GetProcessVMD();

        ushort SetProcessVMD(byte Process);

        void SetUnitsVMD(byte UnitsOfMeausre);

        void SetLanguageVMD(string Language);

        void SetMode(bool is_auto);

        void SetUIState(uint state);

        void ProxyIHS(uint state);

        void ProxyPlasmaStart(uint state);
    }
}
