/*
 * Turns chart text from a FineLineAVM view model and a cut or mark record into plain doubles.
 * Material names become MaterialMap keys, plasma/shield name pairs become GasComboTypes values,
 * fraction or gauge thickness becomes decimal inches, and pressures pass through vm.ToPsi in
 * metric mode. ConvertAll fills the properties in one pass, and SdsSharedMem.UpdateSDS copies one
 * cut and one mark adapter into shared memory. Gauge lookup reads MATERIAL, so material must be
 * set before thickness is converted.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using GasComboTypes = SyveNia.Enumerations.GasComboTypes;

namespace SyveNia
{
    public class VmdChartAdapter : IChartAdapter
    {
        /// <summary>
        /// Keys are the numeric material codes stored in MATERIAL. ConvertGaugeToInches has tables
        /// only for keys 0, 2 and 3.
        /// </summary>
        public readonly Dictionary<ushort, string> MaterialMap = new Dictionary<ushort, string>()
        {
            {(ushort)0, "Mild Steel"},
            {(ushort)1, "Aluminum"},
            {(ushort)2, "Stainless Steel"},
            {(ushort)3, "H17 Stainless Steel"},
            {(ushort)4, "H2O Aluminum"},
            {(ushort)5, "H2O Stainless Steel"},
        };

        /// <summary>
        /// Set by ConvertAll. For marking, THC_PIERCE_HGT copies the marking height and
        /// THC_PIERCE_TIME is 0.
        /// </summary>
        public double THC_ARC_VOLTS { get; set; }
        public double THC_PIERCE_HGT { get; set; }
        public double THC_PROCESS_HGT { get; set; }
        public double THC_TRANSFER_HGT { get; set; }
        public double THC_PIERCE_TIME { get; set; }
        public double TRAVEL_SPEED { get; set; }
        public double KERF { get; set; }

        /// <summary>
        /// Holds a MaterialMap key, or -1 when the name is empty or unknown.
        /// </summary>
        public double MATERIAL {
            get; set;
        }
        public double CURRENT { 
            get; set;
        }
        public double THICKNESS {
            get; set; 
        }
        public double GAS_COMBO { 
            get; set;
        }
        public double PLASMA_PRESSURE {
            get; set; 
        }
        public double SHIELD_PRESSURE { 
            get; set;
        }

        /// <summary>
        /// Each value is shown with three decimals on its own CRLF-ended line. For example, a
        /// THICKNESS of 0.25 prints "THICKNESS = 0.250".
        /// </summary>
        public override string ToString()
        {
            return "Cut Chart Data:" +
                "\r\nTHC_ARC_VOLTS = " + THC_ARC_VOLTS.ToString("F3") +
                "\r\nTHC_PIERCE_HGT = " + THC_PIERCE_HGT.ToString("F3") +
                "\r\nTHC_PROCESS_HGT = " + THC_PROCESS_HGT.ToString("F3") +
                "\r\nTHC_TRANSFER_HGT = " + THC_TRANSFER_HGT.ToString("F3") +
                "\r\nTHC_PIERCE_TIME = " + THC_PIERCE_TIME.ToString("F3") +
                "\r\nMATERIAL = " + MATERIAL.ToString("F3") +
                "\r\nCURRENT = " + CURRENT.ToString("F3") +
                "\r\nGAS_COMBO = " + GAS_COMBO.ToString("F3") +
                "\r\nTHICKNESS = " + THICKNESS.ToString("F3") +
                "\r\nPLASMA_PRESSURE = " + PLASMA_PRESSURE.ToString("F3") +
                "\r\nSHIELD_PRESSURE = " + SHIELD_PRESSURE.ToString("F3") +
                "\r\nTRAVEL_SPEED = " + TRAVEL_SPEED.ToString("F3") +
                "\r\nKERF = " + KERF.ToString("F3") +
                "\r\n";
        }

        public double ConvertCoosToGasCombo(string plasma, string shield)
        {
            // Names match exactly and case-sensitively, with plasma first. ("Air", "O2") matches
            // no branch and gives NA. The water shield entries match the literal text "H20" as
            // written.
            if (plasma == "Air" && shield == "Air") return (double)GasComboTypes.Air_Air;
            else if (plasma == "O2" && shield == "Air") return (double)GasComboTypes.O2_Air;
            else if (plasma == "Air" && shield == "N2") return (double)GasComboTypes.Air_N2;
            else if (plasma == "O2" && shield == "O2") return (double)GasComboTypes.O2_O2;
            else if (plasma == "H17" && shield == "N2") return (double)GasComboTypes.H17_N2;
            else if (plasma == "N2" && shield == "Air") return (double)GasComboTypes.N2_Air;
            else if (plasma == "N2" && shield == "N2") return (double)GasComboTypes.N2_N2;
            else if (plasma == "Ar" && shield == "Air") return (double)GasComboTypes.Argon_Air;
            else if (plasma == "Air" && shield == "H20") return (double)GasComboTypes.Air_H2O;
            else if (plasma == "N2" && shield == "H20") return (double)GasComboTypes.N2_H2O;
            else return (double)GasComboTypes.NA;
        }

        public double ConvertCoosToMaterial(string material)
        {
           
            // An unknown name such as "Copper" stays -1, which later sends ConvertGaugeToInches to
            // its default branch.
            double output = -1;
            if (MaterialMap.ContainsValue(material))
            {
                // ContainsValue has already confirmed a match, so FirstOrDefault cannot fall back
                // to the default key 0. For example, "Aluminum" gives 1.
                output = MaterialMap.FirstOrDefault(x => x.Value.Equals(material)).Key;
            }
            return output;
        }

        /// <summary>
        /// Parses the first space-separated token with the current culture, e.g. "0.250 in" gives
        /// 0.25. Empty text or whitespace only gives 0. In Imperial mode a fraction such as "1/4"
        /// or a gauge such as "16" is first converted to inches.
        /// </summary>
        public double ConvertCoosToThickness(string thickness, bool isImperial)
        {
            // A null argument passes this test, then throws inside the try and returns 0.
            if (thickness == "")
                return 0;

            try
            {
                // Only the first token is kept, so "16 ga" becomes "16".
                thickness = thickness.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                if (isImperial && IsFraction(thickness))
                    thickness = ConvertFractionToInches(thickness);
                else if (IsGauge(thickness, isImperial))
                    thickness = ConvertGaugeToInches(thickness);
                // Text that is not a listed gauge passes through unchanged. For example, Imperial
                // "13" on mild steel is a gauge by IsGauge but not in the table, so it returns 13.
                return Convert.ToDouble(thickness);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Any '/' counts, so "1/4/2" is treated as a fraction and later maps to "0.000".
        /// </summary>
        public bool IsFraction(string thickness)
        {
            // the fraction symbol is '/'
            if (thickness.Contains('/'))
                return true;
            else
                return false;

        }
        public bool IsGauge(string thickness, bool isImperial)
        {
            // IsGauge when we are in Imperial mode
            if (isImperial)
            {
                if (!IsFraction(thickness)) 
                {
                    // For example, "10" and "12.5" are gauges, while "9.5" is parsed as given.
                    // Non-numeric text throws here; ConvertCoosToThickness catches that and
                    // returns 0.
                    if (Convert.ToDouble(thickness) >= 10) // and it also is at least 10.
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public string ConvertGaugeToInches(string thickness)
        {
            // The cast truncates MATERIAL. Codes -1, 1, 4 and 5 fall to the default branch, so
            // "16" on aluminum stays "16" and parses as 16.
            switch ((int)MATERIAL)
            {
                case 3:
                    // Matching is by exact text, so "16.0" is not found and is returned unchanged.
                    switch (thickness)
                    {
                        case "24":
                            thickness = "0.021";
                            break;
                        case "22":
                            thickness = "0.025";
                            break;
                        case "20":
                            thickness = "0.032";
                            break;
                        case "18":
                            thickness = "0.040";
                            break;
                        case "16":
                            thickness = "0.050";
                            break;
                        case "14":
                            thickness = "0.063";
                            break;
                        case "12":
                            thickness = "0.081";
                            break;
                        case "11":
                            thickness = "0.091";
                            break;
                        case "10":
                            thickness = "0.102";
                            break;

                    }
                    break;
                case 0:
                    switch (thickness)
                    {
                        case "24":
                            thickness = "0.024";
                            break;
                        case "22":
                            thickness = "0.030";
                            break;
                        case "20":
                            thickness = "0.036";
                            break;
                        case "18":
                            thickness = "0.048";
                            break;
                        case "16":
                            thickness = "0.060";
                            break;
                        case "14":
                            thickness = "0.075";
                            break;
                        case "12":
                            thickness = "0.105";
                            break;
                        case "11":
                            thickness = "0.120";
                            break;
                        case "10":
                            thickness = "0.135";
                            break;

                    }
                    break;
                case 2:
                    switch (thickness)
                    {
                        case "24":
                            thickness = "0.025";
                            break;
                        case "22":
                            thickness = "0.031";
                            break;
                        case "20":
                            thickness = "0.036";
                            break;
                        case "18":
                            thickness = "0.048";
                            break;
                        case "16":
                            thickness = "0.060";
                            break;
                        case "14":
                            thickness = "0.075";
                            break;
                        case "12":
                            thickness = "0.105";
                            break;
                        case "11":
                            thickness = "0.120";
                            break;
                        case "10":
                            thickness = "0.135";
                            break;

                    }
                    break;
                default:
                   break;
            }
            return thickness;
        }
        public string ConvertFractionToInches(string thickness)
        {
            // Only these exact fractions are known. Any other, such as "1/3", becomes "0.000", so
            // the thickness is 0. Values are rounded to three decimals, for example "5/16" gives
            // "0.313".
            switch (thickness)
            {
                case "1/16":
                    thickness = "0.063";
                    break;
                case "1/8":
                    thickness = "0.125";
                    break;
                case "3/16":
                    thickness = "0.188";
                    break;
                case "1/4":
                    thickness = "0.250";
                    break;
                case "5/16":
                    thickness = "0.313";
                    break;
                case "3/8":
                    thickness = "0.375";
                    break;
                case "1/2":
                    thickness = "0.500";
                    break;
                case "5/8":
                    thickness = "0.625";
                    break;
                case "3/4":
                    thickness = "0.750";
                    break;
                case "7/8":
                    thickness = "0.875";
                    break;

                default:
                    thickness = "0.000";
                    break;
            }
            return thickness;
        }

        public void ConvertAll(string transferHeight, bool isMetric, CLClient.FineLineAVM vm, GarraRen.ChartMarkRecord record)
        {
            // The empty test reads vm.ChartCurrent, but the value is parsed from record.Current.
            // MATERIAL is assigned before THICKNESS because gauge conversion switches on it.
            CURRENT = vm.ChartCurrent == "" ? -1 : Convert.ToDouble(record.Current);
            MATERIAL = vm.ChartMaterialType == "" ? -1 : ConvertCoosToMaterial(vm.ChartMaterialType);
            // Empty view-model thickness gives -1 here, whereas ConvertCoosToThickness itself
            // returns 0 for empty text.
            THICKNESS = vm.ChartThickness == "" ? -1 : ConvertCoosToThickness(vm.ChartThickness, vm.IsImperial);
            // These parses have no catch. A blank or non-numeric record field throws out of
            // ConvertAll, and the properties assigned before it keep their new values.
            TRAVEL_SPEED = Convert.ToDouble(record.TravelSpeed);
            THC_ARC_VOLTS = Convert.ToDouble(record.ArcVoltage);
            THC_PROCESS_HGT = Convert.ToDouble(record.MarkingHeight);
            KERF = 0;
            // Pierce height reuses the marking height. Kerf and pierce time are fixed at 0 for
            // marking.
            THC_PIERCE_HGT = Convert.ToDouble(record.MarkingHeight);
            THC_PIERCE_TIME = 0;
            GAS_COMBO = ConvertCoosToGasCombo(record.PlasmaGasType, record.ShieldGasType);
            // In metric mode the pressure text goes through vm.ToPsi before parsing, so the stored
            // value is in psi either way.
            PLASMA_PRESSURE = isMetric ? Convert.ToDouble(vm.ToPsi(record.PlasmaPressure)) : Convert.ToDouble(record.PlasmaPressure);
            SHIELD_PRESSURE = isMetric ? Convert.ToDouble(vm.ToPsi(record.ShieldPressure)) : Convert.ToDouble(record.ShieldPressure);
            // Empty transferHeight leaves THC_TRANSFER_HGT at its previous value, which is 0 on a
            // new adapter.
            if (transferHeight != "")
                THC_TRANSFER_HGT = Convert.ToDouble(transferHeight);
        }

        public void ConvertAll(string transferHeight, bool isMetric, CLClient.FineLineAVM vm, GarraRen.ChartCutRecord record)
        {
            // Unlike the mark overload, current is parsed from vm.ChartCurrent, the same field
            // that is tested for empty.
            CURRENT = vm.ChartCurrent == "" ? -1 : Convert.ToDouble(vm.ChartCurrent);
            MATERIAL = vm.ChartMaterialType == "" ? -1 : ConvertCoosToMaterial(vm.ChartMaterialType);
            THICKNESS = vm.ChartThickness == "" ? -1 :  ConvertCoosToThickness(vm.ChartThickness, vm.IsImperial);
            TRAVEL_SPEED = Convert.ToDouble(record.TravelSpeed);
            THC_ARC_VOLTS = Convert.ToDouble(record.ArcVoltage);
            THC_PROCESS_HGT = Convert.ToDouble(record.CuttingHeight);
            // Kerf, pierce height and pierce time all come from the cut record. The mark overload
            // instead fixes kerf and pierce time at 0.
            KERF = Convert.ToDouble(record.Kerf);
            THC_PIERCE_HGT = Convert.ToDouble(record.PierceHeight);
            THC_PIERCE_TIME = Convert.ToDouble(record.PierceTime);
            GAS_COMBO = ConvertCoosToGasCombo(record.PlasmaGasType, record.ShieldGasType);
            PLASMA_PRESSURE = isMetric ? Convert.ToDouble(vm.ToPsi(record.PlasmaPressure)) : Convert.ToDouble(record.PlasmaPressure);
            SHIELD_PRESSURE = isMetric ? Convert.ToDouble(vm.ToPsi(record.ShieldPressure)) : Convert.ToDouble(record.ShieldPressure);
            if (transferHeight != "")
                THC_TRANSFER_HGT = Convert.ToDouble(transferHeight);
        }
    }
}
