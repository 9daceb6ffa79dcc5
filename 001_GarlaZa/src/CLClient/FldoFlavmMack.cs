/*
 * Serves two roles for FLDO. Its public property and method names are the list of FineLineAVM
 * members that FLDO exposes, and its FLDO_ members are the connection settings and the chart and
 * error services that FLDO calls on this object. The non-FLDO_ members are matched only by name,
 * so their bodies and accessors here play no part in FLDO's calls, which go to FineLineAVM.
 * FLDO_GetAllCharts numbers every cut and mark chart, sends each one to the station and keeps it
 * in LocalChartLUT, which FLDO_SelectChart then consults. The back-reference to FLDO gives access
 * to the FineLineAVM, the socket and the remote endpoint.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Configuration;
using System.Net;
using GarraRen;

namespace CLClient
{
    internal class FldoFlavmMack
    {
        /// <summary>
        /// Set once in the constructor; the FLDO_ members need it to send data and to read
        /// LoadedCharts and the known errors.
        /// </summary>
        private FLDO fldo;

        /// <summary>
        /// The FL-DO station. The setting FLDO_RemoteIp in the program's configuration names it;
        /// without it this machine is used. "255.255.255.255" makes FLDO advertise itself until a
        /// station sets this address.
        /// </summary>
        public String FLDO_RemoteIp { get; set; } = ConfigurationManager.AppSettings["FLDO_RemoteIp"] ?? IPAddress.Loopback.ToString();
        /// <summary>
        /// The FLDO constructor overwrites this with the chosen adapter's address.
        /// </summary>
        public String FLDO_LocalIp { get; set; } = "255.255.255.255";
        /// <summary>
        /// Ports are text like the other members, so they can be set through the text protocol;
        /// FLDO converts them with Convert.ToInt32 when it builds endpoints.
        /// </summary>
        public String FLDO_LocalPort { get; set; } = "48539";
        public String FLDO_RemotePort { get; set; } = "48540";
        /// <summary>
        /// Maps each chart number to the tagged fields last sent for it; FLDO_GetAllCharts fills
        /// it.
        /// </summary>
        Dictionary<int, String[]> LocalChartLUT = new Dictionary<int, String[]>();

        public FldoFlavmMack(FLDO _fldo)
        {
            this.fldo = _fldo;
        }

        /// <summary>
        /// Names only: FLDO exposes the FineLineAVM property of the same name, and whether it can
        /// be read or set depends on that property.
        /// </summary>
        public String? SelectedTorch { get; set; }
        public String? ChartMarkingGases { get; set; }
        public String? ChartMarking { get; set; }
        public String? ChartUnits { get; set; }
        public String? ChartChartLocked { get; set; }
        public String? ChartCurrent { get; set; }
        public String? ChartThickness { get; set; }
        public String? ChartConsumableType { get; set; }
        public String? ChartRevision { get; set; }
        public String? ChartCode { get; set; }
        public String? ChartError { get; set; }
        public String? ChartMaterialType { get; set; }
        public String? ChartMaximumCurrent { get; set; }

        /// <summary>
        /// Get-only here, but writability is taken from the FineLineAVM property, so these
        /// accessors do not restrict sets.
        /// </summary>
        public String CoolantFlow { get; }
        public String CoolantTemp { get; }
        public String CurrentActual { get; }
        public String AirInlet { get; }
        public String ArgonInlet { get; }
        public String O2Inlet { get; }
        public String N2Inlet { get; }
        public String H17Inlet { get; }
        public String PlasmaSystemOn { get; }
        public String? ICTP { get; set; }
        public String? ITAC { get; set; }
        public String? UsingAutoCTP { get; set; }
        public String? UsingAPC { get; set; }
        public String? HasAdvPierceData { get; set; }
        public String? UsingArcHold { get; set; }
        public String? ArcHoldTTS { get; set; }
        public String GasOn { get; }
        public String APCOn { get; }
        public String ForceCoolerOn { get; }
        public String CutProcess { get; }
        public String CuttingMode { get; set; }
        public String GHMIPalVersion { get; }
        public String FLGCAppVersion { get; }
        public String APCAppVersion { get; }
        public String FL3HDAppVersion { get; }
        public String FL3HDPalVersion { get; }
        public String FLGCPalVersion { get; }
        public String APCPalVersion { get; }
        public String ArcVoltageActual { get; }
        public String PlasmaPres { get; }
        public String ShieldPres { get; }
        public String TAC { get; }
        public String PurgeTime { get; }
        public String IsPlasmaOn { get; }

        public String CoolantState { get; }
        public String TorchAccloX { get; }
        public String TorchAccloY { get; }
        public String TorchAccloZ { get; }
        public String TorchGyroX { get; }
        public String TorchGyroY { get; }
        public String TorchGyroZ { get; }
        public String TorchTemp { get; }
        public String TorchCollision { get; }
        public String AppErrorPS { get; }
        public String AppErrorGC { get; }
        public String BusMode { get; }
        public String PurgeCycles { get; }
        public String IsChartValid { get; }
        public String? StartProhibited { get; set; }
        public String PurgeProhibited { get; }


        /// <summary>
        /// As with the other non-FLDO_ methods, only the name counts; FLDO invokes the FineLineAVM
        /// method of that name, with that method's own parameters.
        /// </summary>
        public bool SetRemoteOnOff(String b)
        {
            return true;
        }

        public bool ChannelTest(String chan, String group = "0")
        {
            return true;
        }

        public bool Purge()
        {
            return true;
        }

        public bool OverridePlasmaPSI(String pressure)
        {
            return true;
        }

        public bool OverrideShieldPSI(String pressure)
        {
            return true;
        }

        public bool SetAllParameters(String ConsumableType, String material, String current, String thickness, String units, String process, String markingGases)
        {
            return true;
        }

        /// <summary>
        /// The FLDO constructor sets this to FLDO_LocalIp + ':' + FLDO_LocalPort, and it is sent in
        /// broadcast advertisements.
        /// </summary>
        public String FLDO_EndPoint { get; set; }

        /// <summary>
        /// Lists the distinct materials of all loaded charts in first-seen order, comma-joined with
        /// spaces as '%'. 'Mild Steel', 'Aluminum', 'Mild Steel' gives 'Mild%Steel,Aluminum'; no
        /// charts gives an empty string.
        /// </summary>
        public String FLDO_AvaliableMaterials
        {
            get
            {
                ReleasedCharts charts = fldo.vm.LoadedCharts;
                List<String> materials = new List<string>();
                string materialList = "";
                foreach (Consumable cn in charts.Charts)
                {
                    if (!materials.Contains(cn.Material))
                        materials.Add(cn.Material);
                }

                materialList = "";
                foreach (String m in materials)
                {
                    materialList = materialList + m + ",";
                }
                materialList = materialList.TrimEnd(',');
                return materialList.Replace(' ', '%');
            }
        }

        /// <summary>
        /// Checks whether a chart with the given number is known.
        /// </summary>
        /// <param name="key">The number of the chart.</param>
        /// <returns>True if the chart is known.</returns>
        public bool FLDO_SelectChart(String key)
        {
            bool success = false;
            // LocalChartLUT is empty until FLDO_GetAllCharts has run, so every key is rejected
            // before then. Text that is not an integer makes Convert.ToInt32 throw
            // FormatException.
            if (LocalChartLUT.ContainsKey(Convert.ToInt32(key)))
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Rebuilds LocalChartLUT and sends one 'chart=N set=...' datagram per cut or mark record,
        /// numbering from 0 across all consumables in load order. Returns false at the first
        /// incomplete send, leaving the table with only the charts sent so far.
        /// </summary>
        public bool FLDO_GetAllCharts()
        {
            LocalChartLUT.Clear();

            ReleasedCharts charts = fldo.vm.LoadedCharts;
            int chartKey = 0;

            ///Go through all charts and send them to FL-DO.
            foreach (Consumable cn in charts.Charts)
            {
                foreach (ChartUnitGroup cug in cn.UnitBlocks)
                {
                    // Unit groups are classified by a case-insensitive substring test; a class
                    // containing both words is treated as cut, and one containing neither is
                    // skipped.
                    if (cug.UnitsClass.ToLower().Contains("cut"))
                    {
                        //For each chart header in the cut unit group, add a new item to the Dict, and populate.
                        foreach (ChartHeaders ch in cug.Records)
                        {
                            // Each field is a tag, '~' and the value with spaces as '%', so the
                            // message keeps exactly two space-separated tokens.
                            String[] chart = {"1~"+cn.ConsumableType.Replace(' ','%'),"2~"+cn.ConsumableAmpRaiting.Replace(' ','%'),"3~"+cn.Material.Replace(' ','%'),
                                    "5~"+cug.UnitsClass.ToLower().Replace(' ','%'),"A~"+ch.Thickness.Replace(' ','%'), "D~"+ch.PlasmaPressure.Replace(' ','%'),"E~"+ch.ShieldPressure.Replace(' ','%'),
                                    "G~"+ch.ArcVoltage.Replace(' ','%'),"H~"+ch.TravelSpeed.Replace(' ','%'),"I~"+ch.CuttingHeight.Replace(' ','%'),"J~"+ch.PierceHeight.Replace(' ','%'),"K~"+ch.PierceTime.Replace(' ','%'),
                                    "L~"+ch.Kerf.Replace(' ','%'),"M~"+ch.EdgeStart.Replace(' ','%'),"N~"+ch.PlasmaGasType.Replace(' ','%'),"O~"+ch.ShieldGasType.Replace(' ','%'),"P~"+ch.Quality.Replace(' ','%')};


                            String msg = "";
                            foreach (String s in chart)
                            {
                                msg = msg + s + ",";
                            }
                            msg=msg.TrimEnd(',');
                            // For chart 0 this gives 'chart=0 set=1~<type>,2~<rating>,...'.
                            string message = String.Format("chart={0} set={1}", chartKey, msg);

                            if (message.Length != fldo.client.Send(Encoding.ASCII.GetBytes(message), message.Length, fldo.remotePoint))
                            {
                                return false;
                            }
                            // A chart is stored only after a complete send, so the table never
                            // holds a chart the station was not fully sent.
                            LocalChartLUT.Add(chartKey, chart);
                            chartKey++;
                        }
                    }
                    else if (cug.UnitsClass.ToLower().Contains("mark"))
                    {
                        //For each chart header in the Mark unit group, add a new item to the Dict, and populate.
                        foreach (ChartHeaders ch in cug.Records)
                        {
                            // Mark records use their own tag set, carrying the marking current
                            // where cut records carry thickness.
                            String[] chart = {"1~"+cn.ConsumableType.Replace(' ','%'),"2~"+cn.ConsumableAmpRaiting.Replace(' ','%'),
                                    "3~"+cn.Material.Replace(' ','%'),
                                    "5~"+cug.UnitsClass.ToLower().Replace(' ','%'),"A~"+ch.MarkingCurrent.Replace(' ','%'),
                                    "C~"+ch.PlasmaPressure.Replace(' ','%'),"D~"+ch.ShieldPressure.Replace(' ','%'),
                                    "F~"+ch.ArcVoltage.Replace(' ','%'),"G~"+ch.TravelSpeed.Replace(' ','%'),
                                    "H~"+ch.CuttingHeight.Replace(' ','%'),"I~"+ch.PlasmaGasType.Replace(' ','%'),
                                    "J~"+ch.ShieldGasType.Replace(' ','%')};

                            String msg = "";
                            foreach (String s in chart)
                            {
                                msg = msg + s + ",";
                            }
                            msg = msg.TrimEnd(',');

                            string message = String.Format("chart={0} set={1}", chartKey, msg);

                            if (message.Length != fldo.client.Send(Encoding.ASCII.GetBytes(message), message.Length, fldo.remotePoint))
                            {
                                return false;
                            }
                            LocalChartLUT.Add(chartKey, chart);
                            chartKey++;
                        }
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Sends two datagrams from the first and last known errors: 'error=First_&lt;name&gt;
        /// source=&lt;src&gt;', then 'error=Last_&lt;name&gt; source=&lt;src&gt;'.
        /// </summary>
        public void FLDO_GetErrors()
        {
            string message = "error=First_" + fldo.vm.FirstKnownError.Name + " source=" + fldo.vm.FirstKnownError.Src;
            fldo.client.Send(Encoding.ASCII.GetBytes(message), message.Length, fldo.remotePoint);

            message = "error=Last_" + fldo.vm.LastKnownError.Name + " source=" + fldo.vm.LastKnownError.Src;
            fldo.client.Send(Encoding.ASCII.GetBytes(message), message.Length, fldo.remotePoint);
        }

    }
}
