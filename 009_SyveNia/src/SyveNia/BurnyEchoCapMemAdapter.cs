/*
 * Passes a plasma cut or mark setting, built from a FineLineAVM and a chart record, to another
 * process through memory-mapped regions. BurnyChartAdapter.ConvertAll turns material names,
 * thickness text, gas names and pressures into the numeric codes of a CAP_Endpoints struct, and
 * IsChartValid then checks the result. SharedMem maps the "CC1" region (or a newly created named
 * one), and WriteToMem copies that struct into it field by field. CreateMem(name, size) maps the
 * "EC1" echo region, which the ProhibitStart, UsingFL300 and FinelineReady properties read and
 * write. A CreateMem overload must run before WriteToMem or the echo properties touch memory.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.MemoryMappedFiles;
using System.Security.AccessControl;
using System.Security.Principal;

using CLClient;
using GarraRen;
using System.Linq;
using System.Collections.Generic;

namespace SyveNia
{
    [ComVisible(false)]
    public class SharedMem
    {
        #region Data Structures
        /// <summary>
        /// Wrapper read and written through a raw pointer into the mapped region, so its size is
        /// also the size requested for "CC1".
        /// </summary>
        public struct CAP_Endpoints
        {
            public CAP_CutProcess config;
        }

        /// <summary>
        /// Layout of the mapped cut-process block. Field order and types set the byte offsets in
        /// shared memory, so adding, removing or reordering fields moves every later value.
        /// </summary>
        public struct CAP_CutProcess
        {
            /// <summary>
            /// WriteToMem copies this field last, after every other field of the block.
            /// </summary>
            public int      new_data_flag;
            public int      material;
            public double   thickness;
            public int      amps;
            public int      chart_id;
            /// <summary>
            /// WriteToMem fills this from amps; a value the caller puts here is not copied.
            /// </summary>
            public int      amps_duplicate;
            public int      preflow_gas_type;
            /// <summary>
            /// WriteToMem fills this from preflow_gas_type, not from the caller's copy of this
            /// field.
            /// </summary>
            public int      preflow_gas_type_duplicate;
            public int      plasma_gas_type;
            public int      shield_gas_type;
            public int      preflow_gas_psi;
            /// <summary>
            /// WriteToMem fills this from preflow_gas_psi, not from the caller's
            /// shield_gas_psi_duplicate.
            /// </summary>
            public int      shield_gas_psi_duplicate;
            public int      plasma_gas_psi;
            public int      shield_gas_psi;
            /// <summary>
            /// zero_a and zero_b are always written as 0 by WriteToMem.
            /// </summary>
            public int      zero_a;
            public int      zero_b;
            public int      arc_volts;
            public double   torch_distance;
            public int      cut_speed;
            public double   pierce_height;
            public int      pierce_height_factor;
            public double   pierce_delay;
            public double   kerf;
            /// <summary>
            /// WriteToMem always writes 100 here, whatever the caller set.
            /// </summary>
            public int      corner_current_percent;
            public double   transfer_height;
        }
        #endregion

        #region PrivateMembers
        /// <summary>
        /// The map and its view must stay open while local_ep or echo_ep is used; DisposeMem closes
        /// both.
        /// </summary>
        private MemoryMappedFile MMF;
        private MemoryMappedViewAccessor MMVA;
        /// <summary>
        /// Set by CreateMem() and CreateMem(name); WriteToMem writes through it.
        /// </summary>
        private unsafe CAP_Endpoints* local_ep;
        /// <summary>
        /// Set only by the "EC1" overload of CreateMem; the three byte properties read and write
        /// through it.
        /// </summary>
        private unsafe CAP_ECHO_ENDPOINTS* echo_ep;

        /// <summary>
        /// Base address returned by AcquirePointer. root and the two typed pointers are all this
        /// same address.
        /// </summary>
        private unsafe byte* pointer = null;
        private unsafe void* root = null;
        /// <summary>
        /// Guards WriteToMem and DisposeMem; any successful CreateMem overload sets it.
        /// </summary>
        private bool created = false;
        /// <summary>
        /// Recorded only by the "EC1" overload.
        /// </summary>
        private Int64 Size = 0;
        #endregion

        #region Construction
        public unsafe SharedMem() { }
        #endregion

        #region SharedMemoryInterface
        /// <summary>
        /// A named map is shared between processes on Windows. Mono on Linux keeps map names to its
        /// own process, so there the region is the file of that name in /dev/shm, which the CNC's
        /// side maps as well.
        /// </summary>
        private static MemoryMappedFile CreateOrOpenMap(string name, Int64 mem_size)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                return MemoryMappedFile.CreateFromFile(System.IO.Path.Combine("/dev/shm", name), System.IO.FileMode.OpenOrCreate, null, mem_size);
            return MemoryMappedFile.CreateOrOpen(name, mem_size);
        }
        public unsafe void CreateMem()
        {
            // The "CC1" region is sized to exactly one CAP_Endpoints. If a map or /dev/shm file of
            // that name already exists, it is opened rather than replaced.
            MMF = CreateOrOpenMap("CC1", sizeof(CAP_Endpoints));
            MMVA = MMF.CreateViewAccessor();
            // AcquirePointer yields the view's base address; it stays usable only while MMVA is
            // undisposed.
            MMVA.SafeMemoryMappedViewHandle.AcquirePointer(ref pointer);
            root = pointer;
            local_ep = (CAP_Endpoints*)root;
            created = true;
        }
        public unsafe void CreateMem(string name)
        {
            // MemoryMappedFile.CreateNew throws if a map with this name already exists, unlike the
            // CreateOrOpen path used by the other two overloads.
            MMF = MemoryMappedFile.CreateNew(name, sizeof(CAP_Endpoints));
            MMVA = MMF.CreateViewAccessor();
            MMVA.SafeMemoryMappedViewHandle.AcquirePointer(ref pointer);
            root = pointer;
            local_ep = (CAP_Endpoints*)root;
            created = true;
        }
        public unsafe void CreateMem(string name, Int64 mem_size)
        {
            // Any name other than "EC1" maps nothing and leaves every field, including created,
            // unchanged.
            if (name.Equals("EC1"))
            {
                MMF = CreateOrOpenMap(name, mem_size);
                MMVA = MMF.CreateViewAccessor();
                MMVA.SafeMemoryMappedViewHandle.AcquirePointer(ref pointer);
                root = pointer;
                echo_ep = (CAP_ECHO_ENDPOINTS*)root;
                Size = mem_size;
                created = true;
            }

        }
        /// <summary>
        /// The view is disposed before the map that backs it. Clearing created makes a later
        /// WriteToMem a no-op and a second DisposeMem harmless.
        /// </summary>
        public void DisposeMem()
        {
            if (created == true)
            {
                MMVA.Dispose();
                MMF.Dispose();
                created = false;
            }
        }
        /// <summary>
        /// Writes straight into shared memory one field at a time; nothing happens when no region
        /// has been created.
        /// </summary>
        public unsafe void WriteToMem(CAP_Endpoints ep)
        {
            if (created == true)
            {
                local_ep->config.material = ep.config.material;
                local_ep->config.thickness = ep.config.thickness;
                local_ep->config.amps = ep.config.amps;
                local_ep->config.amps_duplicate = ep.config.amps;
                local_ep->config.chart_id = ep.config.chart_id;
                local_ep->config.preflow_gas_type = ep.config.preflow_gas_type;
                local_ep->config.preflow_gas_type_duplicate = ep.config.preflow_gas_type;
                local_ep->config.preflow_gas_psi = ep.config.preflow_gas_psi;
                local_ep->config.shield_gas_psi_duplicate = ep.config.preflow_gas_psi;
                local_ep->config.plasma_gas_type = ep.config.plasma_gas_type;
                local_ep->config.plasma_gas_psi = ep.config.plasma_gas_psi;
                local_ep->config.shield_gas_type = ep.config.shield_gas_type;
                local_ep->config.shield_gas_psi = ep.config.shield_gas_psi;
                local_ep->config.arc_volts = ep.config.arc_volts;
                local_ep->config.torch_distance = ep.config.torch_distance;
                local_ep->config.cut_speed = ep.config.cut_speed;
                local_ep->config.pierce_height = ep.config.pierce_height;
                local_ep->config.pierce_height_factor = ep.config.pierce_height_factor;
                local_ep->config.pierce_delay = ep.config.pierce_delay;
                local_ep->config.kerf = ep.config.kerf;
                local_ep->config.corner_current_percent = 100;
                local_ep->config.zero_a = 0;
                local_ep->config.zero_b = 0;
                local_ep->config.transfer_height = ep.config.transfer_height;
                // Kept as the final store, so every other field of the block has already been
                // written when this one changes.
                local_ep->config.new_data_flag = ep.config.new_data_flag;
            }
        }
        #endregion

        /// <summary>
        /// Valid only after CreateMem("EC1", size) has mapped the echo region; each get or set
        /// touches shared memory directly.
        /// </summary>
        public unsafe byte ProhibitStart
        {
            get { return echo_ep->config.bEProhibitStart; }
            set { echo_ep->config.bEProhibitStart = value; }
        }
        public unsafe byte UsingFL300
        {
            get { return echo_ep->config.bEUsingFL300; }
            set { echo_ep->config.bEUsingFL300 = value; }
        }
        public unsafe byte FinelineReady
        {
            get { return echo_ep->config.bFinelineReady; }
            set { echo_ep->config.bFinelineReady = value; }
        }
    }

    #region AGCinterface
    [ComVisible(false)]
    public class BurnyChartAdapter
    {
        #region Private Members
        /// <summary>
        /// Persists across ConvertAll calls. Fields that ConvertAll does not assign (chart_id,
        /// new_data_flag, gas preflow values, and transfer_height when given "") keep whatever was
        /// there before.
        /// </summary>
        public SharedMem.CAP_Endpoints BurnyCAP;
        /// <summary>
        /// Keys are the codes written to material, and ConvertGaugeToInches chooses its table from
        /// them. Names must match ChartMaterialType text exactly, case included.
        /// </summary>
        public readonly Dictionary<Int16, string> MaterialMap = new Dictionary<Int16, string>
            {
                { 0, "Mild Steel" },
                { 1, "Aluminum" },
                { 2, "Stainless Steel" },
                { 3, "H17 Stainless Steel" },
                { 4, "H2O Aluminum" },
                { 5, "H2O Stainless Steel" },
            };
        #endregion
        #region Construction
        public BurnyChartAdapter()
        {
            BurnyCAP = new SharedMem.CAP_Endpoints();
        }
        #endregion
        #region Member Methods
        /// <summary>
        /// Marking chart: an empty vm field becomes -1 so IsChartValid rejects it. Both
        /// torch_distance and pierce_height come from MarkingHeight, and kerf and pierce_delay are
        /// forced to 0.
        /// </summary>
        public void ConvertAll(string transferHeight, bool isMetric, FineLineAVM vm, ChartMarkRecord record)
        {
            BurnyCAP.config.amps                = (vm.ChartCurrent == "") ? -1 : Convert.ToInt32(record.Current);
            BurnyCAP.config.material            = (vm.ChartMaterialType == "") ? -1 : ConvertCoosToMaterial(vm.ChartMaterialType);
            // Must follow the material assignment: ConvertCoosToThickness can reach
            // ConvertGaugeToInches, which picks its table from BurnyCAP.config.material.
            BurnyCAP.config.thickness           = (vm.ChartThickness == "") ? -1 : ConvertCoosToThickness(vm.ChartThickness, vm.IsImperial);
            BurnyCAP.config.cut_speed           = Convert.ToInt32(record.TravelSpeed);
            BurnyCAP.config.arc_volts           = Convert.ToInt32(record.ArcVoltage);
            BurnyCAP.config.torch_distance      = Convert.ToDouble(record.MarkingHeight);
            BurnyCAP.config.kerf                = 0;
            BurnyCAP.config.pierce_height       = Convert.ToDouble(record.MarkingHeight);
            BurnyCAP.config.pierce_delay        = 0;
            BurnyCAP.config.plasma_gas_type     = ConvertCoosToGasCombo(record.PlasmaGasType);
            BurnyCAP.config.shield_gas_type     = ConvertCoosToGasCombo(record.ShieldGasType);
            // Metric pressures go through vm.ToPsi first; imperial ones are taken as already in
            // psi.
            BurnyCAP.config.plasma_gas_psi      = (isMetric)?Convert.ToInt32(vm.ToPsi(record.PlasmaPressure)):Convert.ToInt32(record.PlasmaPressure);
            BurnyCAP.config.shield_gas_psi      = (isMetric) ? Convert.ToInt32(vm.ToPsi(record.ShieldPressure)) : Convert.ToInt32(record.ShieldPressure);

            // An empty string leaves transfer_height at its previous value rather than clearing
            // it.
            if (transferHeight != "")
                BurnyCAP.config.transfer_height     = Convert.ToDouble(transferHeight);
        }
        /// <summary>
        /// Cutting chart: unlike marking, amps come from the screen's ChartCurrent.
        /// </summary>
        public void ConvertAll(string transferHeight, bool isMetric, FineLineAVM vm, ChartCutRecord record)
        {
            BurnyCAP.config.amps                = (vm.ChartCurrent == "") ? -1 : Convert.ToInt32(vm.ChartCurrent);
            BurnyCAP.config.material            = (vm.ChartMaterialType == "") ? -1 : ConvertCoosToMaterial(vm.ChartMaterialType);
            // Must follow the material assignment, because a gauge thickness is converted using
            // the material code just set.
            BurnyCAP.config.thickness           = (vm.ChartThickness == "") ? -1 : ConvertCoosToThickness(vm.ChartThickness, vm.IsImperial);
            BurnyCAP.config.cut_speed           = Convert.ToInt32(record.TravelSpeed);
            BurnyCAP.config.arc_volts           = Convert.ToInt32(record.ArcVoltage);
            BurnyCAP.config.torch_distance      = Convert.ToDouble(record.CuttingHeight);
            BurnyCAP.config.kerf                = Convert.ToDouble(record.Kerf);
            BurnyCAP.config.pierce_height       = Convert.ToDouble(record.PierceHeight);
            // Divided by 1000 before storing, e.g. a PierceTime of 750 becomes 0.75.
            BurnyCAP.config.pierce_delay        = Convert.ToDouble(record.PierceTime) / 1000;
            BurnyCAP.config.plasma_gas_type     = ConvertCoosToGasCombo(record.PlasmaGasType);
            BurnyCAP.config.shield_gas_type     = ConvertCoosToGasCombo(record.ShieldGasType);
            BurnyCAP.config.plasma_gas_psi      = (isMetric) ? Convert.ToInt32(vm.ToPsi(record.PlasmaPressure)) : Convert.ToInt32(record.PlasmaPressure);
            BurnyCAP.config.shield_gas_psi      = (isMetric) ? Convert.ToInt32(vm.ToPsi(record.ShieldPressure)) : Convert.ToInt32(record.ShieldPressure);

            if (transferHeight != "")
                BurnyCAP.config.transfer_height     = Convert.ToDouble(transferHeight);
        }

        /// <summary>
        /// Exact, case-sensitive match; any other text, including "", gives -1.
        /// </summary>
        public int ConvertCoosToGasCombo(string gas)
        {
            if (gas == "Air") return 0;
            else if (gas == "N2") return 1;
            else if (gas == "Ar") return 3;
            else if (gas == "O2") return 4;
            else if (gas == "H17") return 5;
            else if (gas == "H2O") return 6;
            else return -1;
        }
        
        /// <summary>
        /// Reverse lookup in MaterialMap by name. For example, "Aluminum" gives 1, while "aluminum"
        /// or an unknown name gives -1.
        /// </summary>
        public int ConvertCoosToMaterial(string material)
        {
            var mat = -1;
            if(MaterialMap.ContainsValue(material))
            {
                mat = MaterialMap.Where(x => x.Value.Equals(material)).FirstOrDefault().Key;
            }
            return mat;
        }

        /// <summary>
        /// Reads the first space-separated token and converts it to a double. "3/8 in" becomes
        /// "3/8", then "0.375", then 0.375. With mild steel set, an imperial "16 ga" becomes "16",
        /// is treated as a gauge, and gives 0.060. Empty input or any exception (a blank token
        /// list, non-numeric text) gives 0, which IsChartValid rejects.
        /// </summary>
        public double ConvertCoosToThickness(string thickness, bool isImperial)
        {
            if (thickness == "")
                return 0;
            else
            {
                try
                {
                    thickness = thickness.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                    if (isImperial && IsFraction(thickness))
                        thickness = ConvertFractionToInches(thickness);
                    else if (IsGauge(thickness, isImperial))
                        thickness = ConvertGaugeToInches(thickness);

                    return Convert.ToDouble(thickness);
                }
                catch { return 0; }
            }
        }

        public bool IsFraction(string thickness)
        {
            if (thickness.Contains('/'))
                return true;
            else
                return false;
        }

        public bool IsGauge(string thickness, bool isImperial)
        {
            if(isImperial)
            {
                if (!IsFraction(thickness))
                {
                    if (Convert.ToDouble(thickness) >= 10)
                        return true;
                    else return false;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Maps gauges 10–24 to inches using a table chosen by the current material code, with
        /// codes 2 and 3 sharing one. For any other material code, or a gauge not listed (e.g.
        /// "26"), the text is returned unchanged, so the caller reads "26" as 26.
        /// </summary>
        public string ConvertGaugeToInches(string thickness)
        {
            switch(BurnyCAP.config.material)
            {
                case 1:
                    switch(thickness)
                    {
                        case "24": thickness = "0.021"; break;
                        case "22": thickness = "0.025"; break;
                        case "20": thickness = "0.032"; break;
                        case "18": thickness = "0.040"; break;
                        case "16": thickness = "0.050"; break;
                        case "14": thickness = "0.063"; break;
                        case "12": thickness = "0.081"; break;
                        case "11": thickness = "0.091"; break;
                        case "10": thickness = "0.102"; break;
                    }
                    break;
                case 0:
                    switch (thickness)
                    {
                        case "24": thickness = "0.024"; break;
                        case "22": thickness = "0.030"; break;
                        case "20": thickness = "0.036"; break;
                        case "18": thickness = "0.048"; break;
                        case "16": thickness = "0.060"; break;
                        case "14": thickness = "0.075"; break;
                        case "12": thickness = "0.105"; break;
                        case "11": thickness = "0.120"; break;
                        case "10": thickness = "0.135"; break;
                    }
                    break;
                case 2:
                case 3:
                    switch (thickness)
                    {
                        case "24": thickness = "0.025"; break;
                        case "22": thickness = "0.031"; break;
                        case "20": thickness = "0.036"; break;
                        case "18": thickness = "0.048"; break;
                        case "16": thickness = "0.060"; break;
                        case "14": thickness = "0.075"; break;
                        case "12": thickness = "0.105"; break;
                        case "11": thickness = "0.120"; break;
                        case "10": thickness = "0.135"; break;
                    }
                    break;
            }
            return thickness;
        }

        /// <summary>
        /// Only the listed fractions convert. Any other, such as "1/32", becomes "0.000", so
        /// thickness ends up 0 and the chart fails IsChartValid.
        /// </summary>
        public string ConvertFractionToInches(string thickness)
        {
            switch(thickness)
            {
                case "1/16": thickness = "0.063"; break;
                case "1/8": thickness = "0.125"; break;
                case "3/16": thickness = "0.188"; break;
                case "1/4": thickness = "0.250"; break;
                case "5/16": thickness = "0.313"; break;
                case "3/8": thickness = "0.375"; break;
                case "1/2": thickness = "0.500"; break;
                case "5/8": thickness = "0.625"; break;
                case "3/4": thickness = "0.750"; break;
                case "7/8": thickness = "0.875"; break;
                default: thickness = "0.000"; break;
            }
            return thickness;
        }

        /// <summary>
        /// Fails when any of amps, thickness or material still holds the -1 set for an empty screen
        /// field, or holds 0 for amps or thickness.
        /// </summary>
        public bool IsChartValid()
        {
            if (BurnyCAP.config.amps > 0 && BurnyCAP.config.thickness > 0 && BurnyCAP.config.material >= 0)
                return true;
            else
                return false;
        }
        #endregion
    }
    #endregion
}
