/*
 * Fills the consumables list with three LC300M entries in a fixed order: 80 and 140 copper for
 * mild steel, then 80 copper for stainless steel, each with a pilot current of 30. Every entry
 * carries the same four UnitsClass names, which GetCharts in FineLineAVM matches by lower-case
 * substring. Each metric row sits beside its imperial row with values close to a unit conversion,
 * while arc voltage and pierce time stay the same in both. The mark blocks repeat unchanged in all
 * three entries, and every value is stored as text.
 */
using System.Collections.Generic;

namespace GarraRen
{
    /// <summary>
    /// The chart data of the LC300M torch: each consumable holds an imperial and a metric cut
    /// block and an imperial and a metric mark block, in that order (Initialize takes its default
    /// marking gases from the third block). Imperial blocks are in inches, psi and ipm; metric
    /// blocks in millimetres, bar and mm per minute. Amp ratings are those a ClProcess name holds.
    /// </summary>
    public partial class PublishedChart_LC300M
    {
        /// <summary>
        /// Defaults only; both are plain settable text that a caller may replace after
        /// construction.
        /// </summary>
        public string Revision { get; set; } = "A1";
        public string Code { get; set; } = "3";

        public PublishedChart_LC300M()
        {
            // A new list on every construction, so instances never share records.
            consumables = new List<Consumable>();
            // 80-rated mild steel uses O2 plasma with an Air shield. Both cut rows share 82 psi
            // plasma, 35 psi shield and 30 psi preflow and postflow, so only speed, arc voltage,
            // pierce time and kerf change with thickness: 0.250 in runs at 150 ipm, 125 V, pierce
            // 300 and kerf 0.080, against 0.500 in at 80 ipm, 135 V, pierce 600 and kerf 0.090.
            // VA2 to VA4 are 0 in every cut row.
            consumables.Add(new Consumable
            {
                ConsumableType = ConsumableTypes.Copper.ToString(), ConsumableAmpRaiting = "80", Material = "Mild Steel", PilotCurrent = "30",
                UnitBlocks = new List<ChartUnitGroup>()
                {
                    new ChartUnitGroup
                    {
                        // The metric values below are rounded conversions of these: 0.250 in is
                        // 6.35 mm, listed as 6; 82 psi is about 5.65 bar (82 / 14.5038), listed as
                        // 5.7; 150 ipm is 3810 mm per minute, listed as 3800; the 0.150 in
                        // transfer height is 3.81 mm, listed as 3.8. Mark rows set Thickness 0 and
                        // MarkingCurrent 15, leave Quality, PierceTime and Kerf unset, and give
                        // MarkingGases "N2:N2" and "Ar:Air" in GetCharts.
                        UnitsClass = "Imperial Cut", TransferHeight = "0.150",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "false", Thickness = "0.250", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "82", ShieldPressure = "35", PreflowPressure = "30", PostflowPressure = "30", TravelSpeed = "150", ArcVoltage = "125",
                                CuttingHeight = "0.120", PierceHeight = "0.200", PierceTime = "300", Kerf = "0.080", VA0 = "60", VA1 = "40", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" },
                            new ChartHeaders { IsMarking = "false", Thickness = "0.500", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "82", ShieldPressure = "35", PreflowPressure = "30", PostflowPressure = "30", TravelSpeed = "80", ArcVoltage = "135",
                                CuttingHeight = "0.120", PierceHeight = "0.200", PierceTime = "600", Kerf = "0.090", VA0 = "60", VA1 = "40", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Metric Cut", TransferHeight = "3.8",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "false", Thickness = "6", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "5.7", ShieldPressure = "2.4", PreflowPressure = "2.1", PostflowPressure = "2.1", TravelSpeed = "3800", ArcVoltage = "125",
                                CuttingHeight = "3", PierceHeight = "5", PierceTime = "300", Kerf = "2", VA0 = "60", VA1 = "40", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" },
                            new ChartHeaders { IsMarking = "false", Thickness = "12", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "5.7", ShieldPressure = "2.4", PreflowPressure = "2.1", PostflowPressure = "2.1", TravelSpeed = "2000", ArcVoltage = "135",
                                CuttingHeight = "3", PierceHeight = "5", PierceTime = "600", Kerf = "2.3", VA0 = "60", VA1 = "40", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Imperial Mark", TransferHeight = "0.150",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "N2", ShieldGasType = "N2",
                                PlasmaPressure = "40", ShieldPressure = "30", PreflowPressure = "20", PostflowPressure = "20", TravelSpeed = "200", ArcVoltage = "110",
                                CuttingHeight = "0.100", PierceHeight = "0.100", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" },
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "Ar", ShieldGasType = "Air",
                                PlasmaPressure = "35", ShieldPressure = "30", PreflowPressure = "20", PostflowPressure = "20", TravelSpeed = "200", ArcVoltage = "110",
                                CuttingHeight = "0.100", PierceHeight = "0.100", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Metric Mark", TransferHeight = "3.8",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "N2", ShieldGasType = "N2",
                                PlasmaPressure = "2.8", ShieldPressure = "2.1", PreflowPressure = "1.4", PostflowPressure = "1.4", TravelSpeed = "5000", ArcVoltage = "110",
                                CuttingHeight = "2.5", PierceHeight = "2.5", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" },
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "Ar", ShieldGasType = "Air",
                                PlasmaPressure = "2.4", ShieldPressure = "2.1", PreflowPressure = "1.4", PostflowPressure = "1.4", TravelSpeed = "5000", ArcVoltage = "110",
                                CuttingHeight = "2.5", PierceHeight = "2.5", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" }
                        }
                    }
                }
            });
            // 140-rated mild steel keeps the gases but raises the pressures and VA0 and VA1. The
            // 0.500 in thickness appears both here and under the 80 rating, so in ChartKeys only
            // Current tells those rows apart: these read Material "Mild Steel", Current "140" and
            // Quality "P".
            consumables.Add(new Consumable
            {
                ConsumableType = ConsumableTypes.Copper.ToString(), ConsumableAmpRaiting = "140", Material = "Mild Steel", PilotCurrent = "30",
                UnitBlocks = new List<ChartUnitGroup>()
                {
                    new ChartUnitGroup
                    {
                        // Paired metric values: 0.500 in beside 12 mm, 0.750 in beside 20 mm, 85
                        // psi beside 5.9 bar (85 / 14.5038 ≈ 5.86), 120 ipm beside 3000 mm per
                        // minute (3048), 70 ipm beside 1800 (1778), kerf 0.110 in beside 2.8 mm
                        // (2.79), cutting height 0.140 in beside 3.5 mm (3.56) and pierce height
                        // 0.250 in beside 6.5 mm (6.35).
                        UnitsClass = "Imperial Cut", TransferHeight = "0.150",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "false", Thickness = "0.500", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "85", ShieldPressure = "40", PreflowPressure = "30", PostflowPressure = "30", TravelSpeed = "120", ArcVoltage = "140",
                                CuttingHeight = "0.140", PierceHeight = "0.250", PierceTime = "500", Kerf = "0.110", VA0 = "80", VA1 = "50", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" },
                            new ChartHeaders { IsMarking = "false", Thickness = "0.750", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "85", ShieldPressure = "40", PreflowPressure = "30", PostflowPressure = "30", TravelSpeed = "70", ArcVoltage = "150",
                                CuttingHeight = "0.140", PierceHeight = "0.250", PierceTime = "900", Kerf = "0.120", VA0 = "80", VA1 = "50", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Metric Cut", TransferHeight = "3.8",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "false", Thickness = "12", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "5.9", ShieldPressure = "2.8", PreflowPressure = "2.1", PostflowPressure = "2.1", TravelSpeed = "3000", ArcVoltage = "140",
                                CuttingHeight = "3.5", PierceHeight = "6.5", PierceTime = "500", Kerf = "2.8", VA0 = "80", VA1 = "50", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" },
                            new ChartHeaders { IsMarking = "false", Thickness = "20", Quality = "Production", EdgeStart = "false", PlasmaGasType = "O2", ShieldGasType = "Air",
                                PlasmaPressure = "5.9", ShieldPressure = "2.8", PreflowPressure = "2.1", PostflowPressure = "2.1", TravelSpeed = "1800", ArcVoltage = "150",
                                CuttingHeight = "3.5", PierceHeight = "6.5", PierceTime = "900", Kerf = "3", VA0 = "80", VA1 = "50", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Imperial Mark", TransferHeight = "0.150",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "N2", ShieldGasType = "N2",
                                PlasmaPressure = "40", ShieldPressure = "30", PreflowPressure = "20", PostflowPressure = "20", TravelSpeed = "200", ArcVoltage = "110",
                                CuttingHeight = "0.100", PierceHeight = "0.100", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" },
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "Ar", ShieldGasType = "Air",
                                PlasmaPressure = "35", ShieldPressure = "30", PreflowPressure = "20", PostflowPressure = "20", TravelSpeed = "200", ArcVoltage = "110",
                                CuttingHeight = "0.100", PierceHeight = "0.100", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Metric Mark", TransferHeight = "3.8",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "N2", ShieldGasType = "N2",
                                PlasmaPressure = "2.8", ShieldPressure = "2.1", PreflowPressure = "1.4", PostflowPressure = "1.4", TravelSpeed = "5000", ArcVoltage = "110",
                                CuttingHeight = "2.5", PierceHeight = "2.5", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" },
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "Ar", ShieldGasType = "Air",
                                PlasmaPressure = "2.4", ShieldPressure = "2.1", PreflowPressure = "1.4", PostflowPressure = "1.4", TravelSpeed = "5000", ArcVoltage = "110",
                                CuttingHeight = "2.5", PierceHeight = "2.5", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" }
                        }
                    }
                }
            });
            // Stainless steel at the 80 rating has one cut row per units block and swaps the gases
            // to Air plasma with an N2 shield. Its 0.250 in row runs at 110 ipm against 150 ipm
            // for mild steel at the same rating and thickness. With imperial copper units it is
            // key 4 in SelectedCharts, after the four mild steel rows.
            consumables.Add(new Consumable
            {
                ConsumableType = ConsumableTypes.Copper.ToString(), ConsumableAmpRaiting = "80", Material = "Stainless Steel", PilotCurrent = "30",
                UnitBlocks = new List<ChartUnitGroup>()
                {
                    new ChartUnitGroup
                    {
                        // Conversions again: 75 psi beside 5.2 bar (5.17), 45 psi beside 3.1 bar
                        // (3.10), 110 ipm beside 2800 mm per minute (2794) and kerf 0.085 in
                        // beside 2.2 mm (2.16). Its mark blocks match those of the two mild steel
                        // entries, so ImperialMarkingCharts and MetricMarkingCharts each list the
                        // pair "N2:N2" and "Ar:Air" three times over, as keys 0 to 5.
                        UnitsClass = "Imperial Cut", TransferHeight = "0.150",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "false", Thickness = "0.250", Quality = "Production", EdgeStart = "false", PlasmaGasType = "Air", ShieldGasType = "N2",
                                PlasmaPressure = "75", ShieldPressure = "45", PreflowPressure = "30", PostflowPressure = "30", TravelSpeed = "110", ArcVoltage = "130",
                                CuttingHeight = "0.120", PierceHeight = "0.200", PierceTime = "400", Kerf = "0.085", VA0 = "60", VA1 = "40", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Metric Cut", TransferHeight = "3.8",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "false", Thickness = "6", Quality = "Production", EdgeStart = "false", PlasmaGasType = "Air", ShieldGasType = "N2",
                                PlasmaPressure = "5.2", ShieldPressure = "3.1", PreflowPressure = "2.1", PostflowPressure = "2.1", TravelSpeed = "2800", ArcVoltage = "130",
                                CuttingHeight = "3", PierceHeight = "5", PierceTime = "400", Kerf = "2.2", VA0 = "60", VA1 = "40", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "200", S3DT = "300" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Imperial Mark", TransferHeight = "0.150",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "N2", ShieldGasType = "N2",
                                PlasmaPressure = "40", ShieldPressure = "30", PreflowPressure = "20", PostflowPressure = "20", TravelSpeed = "200", ArcVoltage = "110",
                                CuttingHeight = "0.100", PierceHeight = "0.100", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" },
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "Ar", ShieldGasType = "Air",
                                PlasmaPressure = "35", ShieldPressure = "30", PreflowPressure = "20", PostflowPressure = "20", TravelSpeed = "200", ArcVoltage = "110",
                                CuttingHeight = "0.100", PierceHeight = "0.100", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" }
                        }
                    },
                    new ChartUnitGroup
                    {
                        UnitsClass = "Metric Mark", TransferHeight = "3.8",
                        Records = new List<ChartHeaders>()
                        {
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "N2", ShieldGasType = "N2",
                                PlasmaPressure = "2.8", ShieldPressure = "2.1", PreflowPressure = "1.4", PostflowPressure = "1.4", TravelSpeed = "5000", ArcVoltage = "110",
                                CuttingHeight = "2.5", PierceHeight = "2.5", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" },
                            new ChartHeaders { IsMarking = "true", Thickness = "0", MarkingCurrent = "15", PlasmaGasType = "Ar", ShieldGasType = "Air",
                                PlasmaPressure = "2.4", ShieldPressure = "2.1", PreflowPressure = "1.4", PostflowPressure = "1.4", TravelSpeed = "5000", ArcVoltage = "110",
                                CuttingHeight = "2.5", PierceHeight = "2.5", VA0 = "0", VA1 = "0", VA2 = "0", VA3 = "0", VA4 = "0", S2DT = "0", S3DT = "0" }
                        }
                    }
                }
            });
        }
    }
}
