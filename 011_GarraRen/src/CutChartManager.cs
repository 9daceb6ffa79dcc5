/*
 * Keeps one current selection of cut-chart attributes: consumable type, material, units, current,
 * thickness, marking flag and marking gases. After each change it tells registered callbacks which
 * choices are still open and which cut and mark records match. Initialize has to run first. It
 * stores the callbacks, loads the chart collection from an XML file under PlatformPath/LEPCC (or
 * seeds that file from PublishedChart_LC300M), and restores the last selection from
 * nvm{group}.xml. It then publishes every list and performs a first selection. After that, the
 * property setters and SetGangOf7 write the attribute fields, rebuild the current and thickness
 * lists in AttributesChanged, and call DeliverselectedRow. DeliverselectedRow searches
 * releasedCharts, saves a successful selection back to the NVM file and raises FoundRecordAction.
 */
using String = System.String;
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using System.Globalization;
using System.Linq.Expressions;

#endregion

namespace GarraRen
{
    public enum ClProcess
    {
        Marking = 0,
        Cut30C = 1,
        Cut80C = 2,
        Cut140C = 3,
        Cut200C = 4,
        Cut300C = 5,
    }



    /// <summary>
    /// CutChartManager - A class to report Cut Chart attributes and capabilities.
    /// </summary>
    public class CutChartManager
    {
        /// <summary>
        /// Lock flag, restored from the NVM file and saved there on each successful selection. When
        /// set, the current list lists every rating for the material, and the thickness list keeps
        /// only consumables whose rating equals Current.
        /// </summary>
        private bool _isChartLocked = false;

        #region EventHandlers

        /// <summary>
        /// Receives the cut record, the mark record, the pierce and mark transfer heights, and true
        /// when the matching unit group is metric. On any failed selection it is called with four
        /// nulls and false.
        /// </summary>
        Action<ChartCutRecord, ChartMarkRecord, string, string, bool> FoundRecordAction;
        Action<SelectedNVM> SelectedNVMAction;
        Action<List<string>> AvailableMaterialsAction;
        /// <summary>
        /// The bool is true when called from CurrentAttrChanged and false from Initialize. The char
        /// list holds one quality letter per matching non-marking record, or is empty.
        /// </summary>
        Action<List<string>,bool,List<char>> AvailableCurrentsAction;
        Action<List<string>> AvailableThickenssesAction;
        Action<List<string>> AvailableUnitsAction;
        Action<List<string>> AvailableConsumableTypesAction;
        Action<List<string>> AvaliableMarkingGasesAction;

        #endregion

        #region Attributes

        /// <summary>
        /// Start-up values only. Initialize overwrites all of them except _consumableType from the
        /// NVM selection, and SetGangOf7 sets _consumableType.
        /// </summary>
        ConsumableTypes _consumableType = 0;
        string _materialType = "Mild Steel";
        bool _marking = false;
        string _current = "170";
        string _thickness = "0.5";
        string _units = "Imperial";
        string _markingGases = "N2:N2";
        #endregion

        #region Managed Lists

        /// <summary>
        /// Each list is cleared and refilled in place, so a handler that keeps the reference it was
        /// given sees later rebuilds in that same object.
        /// </summary>
        private List<String> availableMaterials = new List<String>();
        private List<String> availableCurrents = new List<String>();
        private List<String> availableThickensses = new List<String>();
        private List<String> availableUnits = new List<String>();
        private List<String> availableConsumables = new List<String>();
        private List<String> avaliableMarkingGases = new List<String>();

        #endregion

        /// <summary>
        /// When false, UsingAPC reports true no matter what the NVM holds.
        /// </summary>
        public bool OpModeOneShot { get; set; }
        #region Results

        /// <summary>
        /// DeliverselectedRow moves its result down this list as the search gets deeper, so the
        /// code left in Error tells how far the last search got.
        /// </summary>
        public enum CCErrors
        {
            SUCCESS = 0,
            FAILED_TO_FIND_MATERIAL = -1,
            FAILED_TO_FIND_CURRENT = -2,
            FAILED_TO_FIND_THICKNESS = -3,
            FAILED_TO_FIND_UNITS = -4,
            FAILED_TO_FIND_CONSUMABLE = -5,
            FAILED_TO_FIND_MARKINGGAS = -6,
            FAILED_NOT_USING_APC = -7,
            FAILED_TO_FIND_PROCESS = -8,
            FAILED_TO_REENTRANT = -100,
        };

        /// <summary>
        /// Written by DeliverselectedRow at the end of every call and by UpdateMaterials when the
        /// current material disappears from the list.
        /// </summary>
        public CCErrors Error { get; set; }
        /// <summary>
        /// Reflects only the most recent AirCurtainPierTimeModifier call, which runs only for APC
        /// cut records that have positive charge and air-curtain pierce times.
        /// </summary>
        public bool IsAirCurtainModified { get; set; }
        #endregion
        private SelectedNVM selectedNvm = new SelectedNVM();
        private ReleasedCharts releasedCharts = new ReleasedCharts();
        /// <summary>
        /// File name only; the folder comes from PlatformPath plus "LEPCC".
        /// </summary>
        private string cutChartFile = "LC300M.xml";
        private uint maxCurrent = (uint)450;
        public uint MaxCurrent { get { return maxCurrent; }
            // On a real change the new limit goes into the NVM file, and the chart file is read
            // again into a fresh collection. Consumables rated above the limit are then dropped:
            // with 200, a "300" consumable goes and "200" stays. If the file can't be read, the
            // freshly built collection stays as it is. A rating that isn't unsigned integer text
            // makes Convert.ToUInt32 throw.
            set
            {
                if (maxCurrent != value)
                {
                    maxCurrent = value;
                    selectedNvm.MaxCurrent = maxCurrent.ToString();
                    SerializeNVM();
                    releasedCharts = new ReleasedCharts();
                    DeserializeCollection();
                    releasedCharts.Charts.RemoveAll(X => Convert.ToUInt32(X.ConsumableAmpRaiting) > maxCurrent);
                    AttributesChanged();
                    DeliverselectedRow();
                }

            }
        }  

        /// <summary>
        /// Unlocked, it walks material (exact case), unit groups whose class contains the units
        /// text (any case) and records whose thickness equals Thickness. It adds the consumable
        /// rating once per matching record, so duplicates can appear. For non-marking records only
        /// it adds the first letter of Quality, or '\0' when Quality is empty, so the two lists can
        /// differ in length.
        /// </summary>
        private void CurrentAttrChanged()
        {
            List<char> qualities = new List<char>() ;
            List<string> currents = new List<string>();
            if (!ChartLocked)
            {
                foreach (Consumable consumable in releasedCharts.Charts)
                {
                    if (consumable.Material == _materialType)
                    {
                        foreach (ChartUnitGroup chartUnitGroup in consumable.UnitBlocks)
                        {
                            if (chartUnitGroup.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                            {
                                foreach (ChartHeaders chartHeader in chartUnitGroup.Records)
                                {
                                    if (chartHeader.Thickness == Thickness)
                                    {
                                        currents.Add(consumable.ConsumableAmpRaiting);
                                        // Convert.ToBoolean accepts "true"/"false" in any case and
                                        // throws FormatException on other text.
                                        if (!Convert.ToBoolean(chartHeader.IsMarking))
                                        {
                                            qualities.Add(chartHeader.Quality.Length>0?chartHeader.Quality.ToCharArray()[0]:'\0');
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                AvailableCurrentsAction?.Invoke(currents, true,qualities);
            }
            else
            {
                // Locked branch: distinct ratings for the material, ignoring units and thickness,
                // with an empty quality list.
                availableCurrents.Clear();
                foreach (Consumable consumable in releasedCharts.Charts)
                {
                    if (consumable.Material == _materialType)
                    {

                        if (!availableCurrents.Contains(consumable.ConsumableAmpRaiting))
                        {
                            availableCurrents.Add(consumable.ConsumableAmpRaiting);
                        }
                    }
                }
                AvailableCurrentsAction?.Invoke(availableCurrents, true,new List<char>());
            }



        }

        /// <summary>
        /// Collects distinct thickness texts, leaving out "0", from unit groups matching the units.
        /// Material is compared without case here, unlike the exact comparison in
        /// CurrentAttrChanged and DeliverselectedRow.
        /// </summary>
        private void ThicknessAttrChanged()
        {
            availableThickensses.Clear();
            foreach (Consumable consumable in releasedCharts.Charts)
            {
                if (ChartLocked && consumable.ConsumableAmpRaiting != Current)
                {
                    continue;
                }
                if (consumable.Material.ToUpper() == _materialType.ToUpper())
                {
                    foreach (ChartUnitGroup chartUnitGroup in consumable.UnitBlocks)
                    {
                        if (chartUnitGroup.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                        {
                            foreach (ChartHeaders chartHeader in chartUnitGroup.Records)
                            {
                                if ((!availableThickensses.Contains(chartHeader.Thickness)) && (chartHeader.Thickness.CompareTo("0")!=0))
                                {
                                    availableThickensses.Add(chartHeader.Thickness);
                                }
                            }
                        }
                    }
                }
            }
            AvailableThickenssesAction?.Invoke(availableThickensses);
        }

        /// <summary>
        /// Both lists are rebuilt only from the fields, not from each other. The lock picks which
        /// callback fires first: locked sends the current-filtered thickness list first, and
        /// unlocked sends the thickness-filtered current list first.
        /// </summary>
        private void AttributesChanged()
        {
            if (_isChartLocked)
            {
                ThicknessAttrChanged();
                CurrentAttrChanged();
            }
            else
            {
                CurrentAttrChanged();
                ThicknessAttrChanged();
            }
        }
        /// <summary>
        /// Imperial thickness texts that trigger the air-curtain pierce adjustment; matching is
        /// exact text, so "2.0" does not match "2".
        /// </summary>
        public string[] InperailAirCurtingModThicknesses = { "1.5","1.75","2"};
        /// <summary>
        /// Metric thickness texts for the same adjustment.
        /// </summary>
        public string[] MetricAirCurtingModThicknesses = { "35", "40", "45", "50" };
        /// <summary>
        /// Only material "MILD STEEL" (any case) is adjusted. Units "METRIC" (any case) checks the
        /// metric list, and any other units text checks the imperial list. On a match, pierceTime
        /// becomes the air-curtain time minus 750: "2000" gives "1250", and "500" gives "-250".
        /// Text outside Int32 range makes Convert.ToInt32 throw. Without a match, pierceTime is
        /// left untouched and false is returned.
        /// </summary>
        private bool AirCurtainPierTimeModifier(string material, string units, string thickness, string airCurtainPierceTime, ref string pierceTime)
        {
            bool modified = false;
            if (material.ToUpper().Equals("MILD STEEL"))
            {
                if (units.ToUpper().Equals("METRIC"))
                {
                    for (int i = 0; i < MetricAirCurtingModThicknesses.Length; i++)
                    {
                        if (thickness.Equals(MetricAirCurtingModThicknesses[i]))
                        {
                            modified = true;
                            {
                                int apcTimer = Convert.ToInt32(airCurtainPierceTime);
                                apcTimer= apcTimer - 750;
                                pierceTime= Convert.ToString(apcTimer);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < InperailAirCurtingModThicknesses.Length; i++)
                    {
                        if (thickness.Equals(InperailAirCurtingModThicknesses[i]))
                        {
                            modified = true;
                            int apcTimer = Convert.ToInt32(airCurtainPierceTime);
                            apcTimer = apcTimer - 750;
                            pierceTime = Convert.ToString(apcTimer);
                            break;
                        }
                    }
                }
            }
            IsAirCurtainModified = modified;
            return modified;
        }
        /// <summary>
        /// Nesting counter. Setters reached from a FoundRecordAction handler, or from
        /// UpdateMaterials, call DeliverselectedRow again. The inner call sees a count of 2 or more
        /// and skips the search.
        /// </summary>
        int DeliverTokens = 0;
        /// <summary>
        /// Filters releasedCharts by material, then current, then unit groups, then records. It
        /// needs both a non-marking record whose thickness equals _thickness and a marking record
        /// whose "plasma:shield" text equals _markingGases; the Marking flag isn't consulted. Both
        /// records carry over between unit groups and consumables, and the first moment both are
        /// set ends the search. A nested call returns false with FAILED_TO_REENTRANT and still
        /// raises the null callback.
        /// </summary>
        private bool DeliverselectedRow()
        {
            CCErrors result = CCErrors.FAILED_TO_REENTRANT;
            bool success = false;
            Interlocked.Increment(ref DeliverTokens);
            if (DeliverTokens < 2)
            {
                {
                    // Materials whose name contains "H2O" are only offered while UsingAPC is true.
                    if (_materialType.Contains("H2O") && !UsingAPC)
                    {
                        result = CCErrors.FAILED_NOT_USING_APC;
                    }
                    else
                    {
                        result = CCErrors.FAILED_TO_FIND_MATERIAL;
                        List<Consumable> found_materials = releasedCharts.Charts.FindAll(X => X.Material == _materialType);
                        {
                            if (found_materials.Count > 0)
                            {
                                result = CCErrors.FAILED_TO_FIND_CURRENT;
                                found_materials = found_materials.FindAll(X => X.ConsumableAmpRaiting == _current);
                                if (found_materials.Count > 0)
                                {
                                    {
                                        // Cleared only once material and current have matched; an
                                        // earlier failure leaves the previous consumable in place.
                                        SelectedConsumable = null;
                                        ChartCutRecord chartCutRecord = null;
                                        ChartMarkRecord chartMarkRecord = null;
                                        String transferHeightPierceHeight = "";
                                        String transferHeightMarkHeight = "";
                                        foreach (Consumable found_material in found_materials)
                                        {
                                            // Reset for each consumable, so the final error
                                            // describes the last consumable and record examined.
                                            result = CCErrors.FAILED_TO_FIND_UNITS;
                                            foreach (ChartUnitGroup chartUnitGroup in found_material.UnitBlocks)
                                            {
                                                if (chartUnitGroup.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                                                {
                                                    foreach (ChartHeaders chartHeaders in chartUnitGroup.Records)
                                                    {
                                                        result = CCErrors.FAILED_TO_FIND_THICKNESS;
                                                        // IsMarking is compared with lower-case "true"
                                                        // exactly here, unlike the Convert.ToBoolean reading
                                                        // in CurrentAttrChanged.
                                                        if (chartHeaders.IsMarking == "true")
                                                        {
                                                            // Builds the same "plasma:shield" form as the
                                                            // default "N2:N2".
                                                            String headerMarkingGases = String.Format("{0}:{1}",chartHeaders.PlasmaGasType,chartHeaders.ShieldGasType);
                                                            if (_markingGases.Equals(headerMarkingGases))
                                                            {
                                                                chartMarkRecord = new ChartMarkRecord(chartHeaders);
                                                                transferHeightMarkHeight = chartUnitGroup.TransferHeight;
                                                            }

                                                        }
                                                        else if (chartHeaders.Thickness.CompareTo(_thickness) == 0)
                                                        {
                                                            chartCutRecord = new ChartCutRecord(chartHeaders);
                                                            // APC values apply only when ApcAddChargeTime parses
                                                            // as a positive whole number. The pierce time is
                                                            // then replaced by ApcCurtPierceTime, less 750 for
                                                            // the listed mild-steel thicknesses. The pierce
                                                            // height becomes BoostPierceHeight when either the
                                                            // boost setpoint or that height is positive.
                                                            if (UsingAPC)
                                                            {
                                                                ulong ulongTime = 0;
                                                                double doubleValue = 0.0;
                                                                if (ulong.TryParse(chartCutRecord.ApcAddChargeTime, out ulongTime) && ulongTime > 0)
                                                                {
                                                                    if (ulong.TryParse(chartCutRecord.ApcCurtPierceTime, out ulongTime) && ulongTime>0)
                                                                    {
                                                                        String modifiedPierceTime = "";
                                                                        if (AirCurtainPierTimeModifier(_materialType, _units, chartCutRecord.Thickness, chartCutRecord.ApcCurtPierceTime, ref modifiedPierceTime)==true)
                                                                        {
                                                                            chartCutRecord.PierceTime = modifiedPierceTime;
                                                                        }
                                                                        else
                                                                        {
                                                                            chartCutRecord.PierceTime = chartCutRecord.ApcCurtPierceTime;
                                                                        }
                                                                    }
                                                                    if (ulong.TryParse(chartCutRecord.BoostCurrentSetpoint, out ulongTime) && ulongTime > 0)
                                                                    {
                                                                        chartCutRecord.PierceHeight = chartCutRecord.BoostPierceHeight;
                                                                    }
                                                                    if (double.TryParse(chartCutRecord.BoostPierceHeight, out doubleValue) && doubleValue>0.0)
                                                                    {
                                                                        chartCutRecord.PierceHeight = chartCutRecord.BoostPierceHeight;
                                                                    }
                                                                }
                                                            }
                                                            // Each later matching cut record replaces the
                                                            // earlier one until a mark record is also found.
                                                            transferHeightPierceHeight = chartUnitGroup.TransferHeight;
                                                        }
                                                        // Once a cut record exists, every later record
                                                        // without a mark match reports
                                                        // FAILED_TO_FIND_MARKINGGAS.
                                                        if (chartCutRecord!=null && chartMarkRecord==null)
                                                        {
                                                            result = CCErrors.FAILED_TO_FIND_MARKINGGAS;
                                                        }
                                                        else if (chartCutRecord!=null && chartMarkRecord!=null)
                                                        {
                                                            // Success: the whole selection, including the lock
                                                            // flag and the current limit, is written to the NVM
                                                            // file before the callback runs.
                                                            SelectedConsumable = found_material;
                                                            selectedNvm.Consumable = _consumableType.ToString();
                                                            selectedNvm.Material = _materialType;
                                                            selectedNvm.Units = _units;
                                                            selectedNvm.Current = _current;
                                                            selectedNvm.Marking = _marking.ToString();
                                                            selectedNvm.Thickness = _thickness;
                                                            selectedNvm.MarkingGasses = _markingGases;
                                                            selectedNvm.MaxCurrent = maxCurrent.ToString();
                                                            selectedNvm.IsChartLocked = _isChartLocked;
                                                            SerializeNVM();
                                                            result = CCErrors.SUCCESS;
                                                            FoundRecordAction?.Invoke(chartCutRecord, chartMarkRecord,
                                                                transferHeightPierceHeight, transferHeightMarkHeight,
                                                                chartUnitGroup.UnitsClass.Contains("Metric") ? true : false);
                                                            // Set after the callback, so a nested call's
                                                            // FAILED_TO_REENTRANT made during the handler is
                                                            // overwritten with SUCCESS.
                                                            Error = CCErrors.SUCCESS;
                                                            chartCutRecord = null;
                                                            chartMarkRecord = null;
                                                            success = true;
                                                            Interlocked.Decrement(ref DeliverTokens);
                                                            return success;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }// Found any Current Settings
                            }// Found any materials
                        }
                    }
                }
            }
            // Shared exit for every failure and for the nested case; the counter is released
            // before handlers run.
            Interlocked.Decrement(ref DeliverTokens);
            Error = result;
            if (!success)
            {
                FoundRecordAction?.Invoke(null, null, null, null, false);
            }
            return success;
        }
        /// <summary>
        /// The setter compares against the stored flag, not the getter. Outside one-shot mode,
        /// storing false still leaves the getter true.
        /// </summary>
        public bool UsingAPC
        {
            get
            {
                return (!OpModeOneShot || selectedNvm.UsingAPC);
            }
            set
            {
                if (selectedNvm.UsingAPC != value)
                {
                    // The material list is rebuilt first so that H2O materials are added or
                    // removed before the selection is saved and delivered again.
                    selectedNvm.UsingAPC = value;
                    UpdateMaterials();
                    SerializeNVM();

                    DeliverselectedRow();
                }
            }
        }
        /// <summary>
        /// Stored only in the NVM; a change is saved and triggers a fresh delivery.
        /// </summary>
        public bool UsingBoost
        {
            get
            {
                return selectedNvm.UsingBoost;
            }
            set
            {
                if (selectedNvm.UsingBoost != value)
                {
                    selectedNvm.UsingBoost = value;
                    SerializeNVM();
                    DeliverselectedRow();
                }
            }
        }

        /// <summary>
        /// These values come from the NVM file, which DeserializeNVM may reset to NvmConsts.
        /// </summary>
        public short NPX { get { return selectedNvm.NPX; } }
        public short LPX { get { return selectedNvm.LPX; } }
        public short WPX { get { return selectedNvm.WPX; } }

        public short CPX { get { return selectedNvm.CPX; } }

        public short H2OVDON { get { return selectedNvm.H2OVDON; } }
        /// <summary>
        /// Returns the stored H2OACTIVE value.
        /// </summary>
        public short H2OVOFF { get { return selectedNvm.H2OACTIVE; } }

        /// <summary>
        /// Set only by DeliverselectedRow on success, to the consumable whose records were
        /// delivered.
        /// </summary>
        public Consumable SelectedConsumable { get; private set; }

        /// <summary>
        /// This and the other attribute setters rebuild and reselect on each real change, even
        /// before Initialize. Until then the callbacks are null, and the ?.Invoke calls skip them.
        /// </summary>
        public bool Marking
        {
            get
            {
                return _marking;
            }
            set
            {
                if (_marking != value)
                {
                    _marking = value;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }
        public string Units
        {
            get
            {
                return _units;
            }
            set
            {
                if (_units != value)
                {
                    _units = value;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }
        /// <summary>
        /// Unlike the other setters, the lock refreshes lists and reselects only once Initialize
        /// has finished.
        /// </summary>
        public bool ChartLocked
        {
            get
            {
                return _isChartLocked;
            }
            set
            {
                if (_isChartLocked!=value)
                {
                    if (!value)
                    {
                        _isChartLocked = _isChartLocked;
                    }
                    _isChartLocked = value;
                    if (Initilized)
                    {
                        AttributesChanged();
                        DeliverselectedRow();
                    }
                }
            }
        }
        /// <summary>
        /// Ratings are matched as exact text, so "170" and "170.0" are different currents.
        /// </summary>
        public String Current
        {
            get
            {
                return _current;
            }
            set
            {
                if (value=="")
                {
                    value = value;
                }
                if (_current != value)
                {
                    _current = value;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }
        private bool isChartsUnlocked = false;

        /// <summary>
        /// The comparison uses tmp, the incoming text, so an empty string is stored like any other
        /// value.
        /// </summary>
        public String Thickness
        {
            get
            {
                return _thickness;
            }
            set
            {
                String tmp = value;
                if (value == "")
                {
                    value = value;
                }
                if (_thickness != tmp)
                {
                    _thickness = tmp;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }
        /// <summary>
        /// Expected in "plasma:shield" form to match marking records.
        /// </summary>
        public String MarkingGases
        {
            get { return _markingGases; }
            set
            {
                String tmp = value;
                if (_markingGases != tmp)
                {
                    _markingGases = value;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }
        /// <summary>
        /// Saved to the NVM by its enum name; the search filters by material and current, not by
        /// this type.
        /// </summary>
        public ConsumableTypes ConsumableType
        {
            get
            {
                return _consumableType;
            }
            set
            {
                if (value != _consumableType)
                {
                    _consumableType = value;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }
        /// <summary>
        /// An empty name, which UpdateMaterials sets when the material is no longer offered,
        /// matches no consumable unless one has an empty material.
        /// </summary>
        public String MaterialType
        {
            get
            {
                return _materialType;
            }
            set
            {
                if (value != _materialType)
                {
                    _materialType = value;
                    AttributesChanged();
                    DeliverselectedRow();
                }
            }
        }



        /// <summary>
        /// Reads the in-memory collection, which reflects the loaded file or the published data
        /// used to replace it.
        /// </summary>
        public String Revision { get { return releasedCharts.Version; } }
        public String Code { get { return releasedCharts.Code.ToString(); } }

        public String CutChartFile { get { return cutChartFile; } private set { cutChartFile = value; } }
        // Mono has no common documents folder and gives ""; the user's documents folder stands in there.
        public String PlatformPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is var d && d != "" ? d : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Picks the NVM file name: group 2 reads and writes nvm2.xml.
        /// </summary>
        private byte cutGroup;
        /// <summary>
        /// Each read parses the chart file again into a new object. It therefore ignores the
        /// in-memory MaxCurrent filtering, and returns a blank collection when the file is missing
        /// or unreadable.
        /// </summary>
        public ReleasedCharts ReleasedCharts
        {
            get
            {
                ReleasedCharts tmp_release_charts = new ReleasedCharts();
                DeserializeCollection(ref tmp_release_charts);
                return tmp_release_charts;
            }
        }

        /// <summary>
        /// Becomes true once, inside the first complete Initialize, and makes later Initialize
        /// calls do nothing.
        /// </summary>
        public bool Initilized { get; private set; } = false;
        /// <summary>
        /// Describes the file's revision.code next to the published revision.code whenever they
        /// differ.
        /// </summary>
        public string MismatchedFile { get; set; } = "";

        /// <summary>
        /// True when the NVM file's PX values differ from NvmConsts but were written by this same
        /// assembly, so they are kept.
        /// </summary>
        public bool UsingCustomPx { get; internal set; }

        public bool DeserializeCollection()
        {
            return DeserializeCollection(ref releasedCharts);
        }
        /// <summary>
        /// On a missing file, or any read error written to the console, rc is left as it was and
        /// false is returned.
        /// </summary>
        private bool DeserializeCollection(ref ReleasedCharts rc)
        {


            String path = PlatformPath + Path.DirectorySeparatorChar + "LEPCC" + Path.DirectorySeparatorChar + CutChartFile;
            if (File.Exists(path))
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(GarraRen.ReleasedCharts));
                    FileStream fstream = new FileStream(path, FileMode.Open,
                          FileAccess.Read, FileShare.ReadWrite);
                    rc = (ReleasedCharts)ser.Deserialize(fstream);
                    fstream.Close();
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
            return false;

        }
        /// <summary>
        /// Only when the current culture uses "," as the decimal separator, every "." becomes ",":
        /// "0.5" gives "0,5". Otherwise the text is returned unchanged; a null str throws in the
        /// comma case.
        /// </summary>
        public String ConvertCulture(String str)
        {
            String retVal = str;
            CultureInfo ci = CultureInfo.CurrentCulture;
            {
                if (ci.NumberFormat.NumberDecimalSeparator.Equals(","))
                {
                    string sep = ci.NumberFormat.NumberDecimalSeparator;
                    retVal = str.Replace(".", sep); ;
                }
            }

            return retVal;
        }
        /// <summary>
        /// Opening with FileMode.Create empties any existing file before the in-memory values are
        /// converted and written.
        /// </summary>
        internal void SerializeCollection()
        {



            String path = PlatformPath + Path.DirectorySeparatorChar + "LEPCC"; ;
            String cut_chart = path + Path.DirectorySeparatorChar + CutChartFile;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            XmlSerializer ser = new XmlSerializer(typeof(ReleasedCharts));
            FileStream fstream = new FileStream(cut_chart, FileMode.Create,
                  FileAccess.Write, FileShare.ReadWrite);


            /* Retranslate... */
            foreach (Consumable consumable in releasedCharts.Charts)
            {
                // Conversion happens in place, so releasedCharts itself keeps the
                // culture-formatted numbers after saving.
                consumable.PilotCurrent = ConvertCulture(consumable.PilotCurrent);
                foreach (ChartUnitGroup cug in consumable.UnitBlocks)
                {
                    cug.TransferHeight = ConvertCulture(cug.TransferHeight);
                    foreach (ChartHeaders header in cug.Records)
                    {
                        // Every public property of ChartHeaders is read through a string cast,
                        // which throws if one isn't a string. Read-only properties are read but
                        // left unchanged.
                        PropertyInfo[] percent = typeof(ChartHeaders).GetProperties();
                        foreach (PropertyInfo p in percent)
                        {
                            String val = (String)p.GetValue(header);
                            val = ConvertCulture(val);
                            if (p.CanWrite)
                            {
                                p.SetValue(header, val);
                            }
                        }
                    }
                }
            }
            ser.Serialize(fstream, releasedCharts);
            fstream.Close();
        }
        /// <summary>
        /// Builds distinct material names, leaving out names containing "H2O" when UsingAPC is
        /// false.
        /// </summary>
        internal void UpdateMaterials()
        {
            { 
                availableMaterials.Clear();
                foreach (Consumable consumable in releasedCharts.Charts)
                {
                    if (!availableMaterials.Contains(consumable.Material))
                    {
                        if (!UsingAPC)
                        {
                            if (!consumable.Material.Contains("H2O"))
                            {
                                availableMaterials.Add(consumable.Material);
                            }
                        }
                        else
                        {
                            availableMaterials.Add(consumable.Material);
                        }
                    }
                }
                // The MaterialType setter already reselects when the name changes. The extra call
                // and the delivery inside the setter both overwrite the FAILED_TO_FIND_MATERIAL
                // set here.
                if (!availableMaterials.Contains(MaterialType))
                {
                    Error = CCErrors.FAILED_TO_FIND_MATERIAL;
                    MaterialType ="";
                    DeliverselectedRow();
                }
            }
            AvailableMaterialsAction?.Invoke(availableMaterials);
        }

        /// <summary>
        /// Returns false without any change when one of the six checked handlers is null; the
        /// marking-gas handler may be null. Only the first complete call does work, and later calls
        /// return true.
        /// </summary>
        public bool Initialize(
            Action<List<string>> AvailableMaterialsHandler, 
            Action<List<string>,bool,List<char>> AvailableCurrentsHandler,
            Action<List<string>> AvailableThickenssesHandler, 
            Action<List<string>> AvailableUnitsHandler, 
            Action<List<string>> AvailableConsumableTypesHandler, 
            Action<List<string>> AvaliableMarkingGasesHandler, 
            Action<ChartCutRecord, ChartMarkRecord, string, string, bool> FoundRecordHandler, byte group = 0)
        {
            bool retVal = true;
            if ((AvailableMaterialsHandler == null) ||
                (AvailableCurrentsHandler == null) ||
                (AvailableThickenssesHandler == null) ||
                (AvailableUnitsHandler == null) ||
                (AvailableConsumableTypesHandler == null) ||
                (FoundRecordHandler == null))
            {
                retVal = false;
            }
            else if (Initilized == false)
            {
                AvailableMaterialsAction = (AvailableMaterialsAction == null) ? AvailableMaterialsHandler : AvailableMaterialsAction;
                AvailableCurrentsAction = (AvailableCurrentsAction == null) ? AvailableCurrentsHandler : AvailableCurrentsAction;
                AvailableThickenssesAction = (AvailableThickenssesAction == null) ? AvailableThickenssesHandler : AvailableThickenssesAction;
                AvailableUnitsAction = (AvailableUnitsAction == null) ? AvailableUnitsHandler : AvailableUnitsAction;
                AvailableConsumableTypesAction = (AvailableConsumableTypesAction == null) ? AvailableConsumableTypesHandler : AvailableConsumableTypesAction;
                AvaliableMarkingGasesAction = (AvaliableMarkingGasesAction == null) ? AvaliableMarkingGasesHandler : AvaliableMarkingGasesAction;
                FoundRecordAction = (FoundRecordAction == null) ? FoundRecordHandler : FoundRecordAction;
                cutGroup = group;
                // Built-in chart data, used to seed or replace the file and to compare revision
                // and code.
                PublishedChart_LC300M published_chart = new PublishedChart_LC300M();
                /* Get the chart properties... */
                releasedCharts.Version = published_chart.Revision;
                releasedCharts.Code = Convert.ToInt32(published_chart.Code);
                releasedCharts.SystemType = "LC300M";
                // No readable file: the published consumables become the collection and are
                // written out.
                if (!DeserializeCollection())
                {
                    foreach (Consumable consumable in published_chart.Consumables)
                    {
                        releasedCharts.Charts.Add(consumable);
                    }
                    SerializeCollection();
                }
                else
                {
                    int loaded_charts_code = 0;
                    if (Int32.TryParse(published_chart.Code, out loaded_charts_code))
                    {
                        // A file whose code or revision differs from the published chart is
                        // replaced. The exception is a two-character version starting with "Z",
                        // such as "Z1", which is kept; the rebuilt collection is tagged "FL300HD".
                        if ((loaded_charts_code != releasedCharts.Code) ||
                           (!published_chart.Revision.Equals(releasedCharts.Version)))
                        {
                            MismatchedFile = String.Format("Using File: {0}.{1} - Installed: {2}.{3}",
                                releasedCharts.Version, releasedCharts.Code, published_chart.Revision, published_chart.Code);
                            // Upgrade required (there may be a Z file available...
                            if (!releasedCharts.Version.StartsWith("Z") || (releasedCharts.Version.Length != 2))
                            {
                                releasedCharts = new ReleasedCharts();
                                releasedCharts.Version = published_chart.Revision;
                                releasedCharts.Code = Convert.ToInt32(published_chart.Code);
                                releasedCharts.SystemType = "FL300HD";
                                foreach (Consumable consumable in published_chart.Consumables)
                                {
                                    releasedCharts.Charts.Add(consumable);
                                }
                                SerializeCollection();

                            }
                        }
                    }
                }

                // Without a readable NVM, defaults come from the first published consumable: its
                // unit group 0, record 0 thickness and its unit group 2, record 0 gases. Any
                // exception, such as fewer than three unit groups, is swallowed and leaves the
                // fields set so far.
                if (!DeserializeNVM())
                {
                    try
                    {
                        published_chart = new PublishedChart_LC300M();
                        selectedNvm.Consumable = published_chart.Consumables[0].ConsumableType;
                        selectedNvm.Material = published_chart.Consumables[0].Material;
                        selectedNvm.Units = (published_chart.Consumables[0].UnitBlocks[0].UnitsClass.ToLower().Contains("metric")) ? "Metric" : "Imperial";
                        selectedNvm.Current = published_chart.Consumables[0].ConsumableAmpRaiting;
                        selectedNvm.Marking = "False";
                        selectedNvm.Thickness = published_chart.Consumables[0].UnitBlocks[0].Records[0].Thickness;
                        selectedNvm.MarkingGasses = published_chart.Consumables[0].UnitBlocks[2].Records[0].PlasmaGasType + ":" +
                                                    published_chart.Consumables[0].UnitBlocks[2].Records[0].ShieldGasType;
                        // Only the NVM text is set here; the maxCurrent field keeps its value.
                        selectedNvm.MaxCurrent = "170";
                    }
                    catch
                    {
                    }
                }
                // Fields are copied directly so that no setter refreshes or saves yet. The
                // consumable type is restored later through SetGangOf7.
                _materialType = selectedNvm.Material;
                _units = selectedNvm.Units;
                _current = selectedNvm.Current;
                _marking = (selectedNvm.Marking.ToUpper().Equals("TRUE")) ? true : false;
                _thickness = selectedNvm.Thickness;
                _isChartLocked = selectedNvm.IsChartLocked;
                _markingGases = selectedNvm.MarkingGasses;

                availableUnits.Clear();
                foreach (Consumable consumable in releasedCharts.Charts)
                {

                    foreach (ChartUnitGroup chartUnitGroup in consumable.UnitBlocks)
                    {
                        // Any unit class not containing "Metric" (case-sensitive) is listed as
                        // "Imperial".
                        String untistString = (chartUnitGroup.UnitsClass.Contains("Metric")) ? "Metric" : "Imperial";
                        if (!availableUnits.Contains(untistString))
                        {
                            availableUnits.Add(untistString);
                        }
                    }
                }
                AvailableUnitsHandler?.Invoke(availableUnits);
                availableConsumables.Clear();
                foreach (Consumable consumable in releasedCharts.Charts)
                {
                    if (!availableConsumables.Contains(consumable.ConsumableType))
                    {
                        availableConsumables.Add(consumable.ConsumableType);
                    }
                }
                AvailableConsumableTypesHandler?.Invoke(availableConsumables);
                UpdateMaterials();
                availableCurrents.Clear();
                foreach (Consumable consumable in releasedCharts.Charts)
                {
                    if (!availableCurrents.Contains(consumable.ConsumableAmpRaiting))
                    {
                        availableCurrents.Add(consumable.ConsumableAmpRaiting);
                    }
                }
                // Initial currents are all distinct ratings, ignoring material, with flag false
                // and no qualities.
                AvailableCurrentsHandler?.Invoke(availableCurrents,false,new List<char>());
                avaliableMarkingGases.Clear();
                foreach (Consumable consumable in releasedCharts.Charts)
                {
                    foreach (ChartUnitGroup chartUnitGroup in consumable.UnitBlocks)
                    {
                        foreach (ChartHeaders chartHeaders in chartUnitGroup.Records)
                        {
                            // Only marking records contribute gas pairs, each "plasma:shield" text
                            // once.
                            if (chartHeaders.IsMarking == "true")
                            {
                                String item = String.Format("{0}:{1}", chartHeaders.PlasmaGasType, chartHeaders.ShieldGasType);
                                if (!avaliableMarkingGases.Contains(item))
                                {
                                    avaliableMarkingGases.Add(item);
                                }
                            }
                        }
                    }
                }
                AvaliableMarkingGasesHandler?.Invoke(avaliableMarkingGases);
                availableThickensses.Clear();
                // The first thickness list is built from imperial groups. A metric NVM selection
                // then differs from "Imperial", so SetGangOf7 writes it back to _units.
                _units = "Imperial";
                foreach (Consumable consumable in releasedCharts.Charts)
                {

                    foreach (ChartUnitGroup chartUnitGroup in consumable.UnitBlocks)
                    {
                        if (chartUnitGroup.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                        {
                            foreach (ChartHeaders chartHeader in chartUnitGroup.Records)
                            {
                                if ((!availableThickensses.Contains(chartHeader.Thickness)) && (chartHeader.Thickness.CompareTo("0")!=0))
                                {
                                    availableThickensses.Add(chartHeader.Thickness);
                                }
                            }
                        }
                    }
                }
                AvailableThickenssesHandler?.Invoke(availableThickensses);
                // Set before SetGangOf7 so that its refresh and delivery actually run.
                Initilized = true;
                ConsumableTypes nvmConsumable = ConsumableTypes.Copper;
                // If the stored consumable text isn't a ConsumableTypes name, no selection is
                // delivered and _units stays "Imperial".
                if (Enum.TryParse<ConsumableTypes>(selectedNvm.Consumable, out nvmConsumable))
                {
                    if (!SetGangOf7(nvmConsumable, selectedNvm.Material, selectedNvm.Current, selectedNvm.Thickness, selectedNvm.Units, ((selectedNvm.Marking.ToLower() == "true") ? true : false), selectedNvm.MarkingGasses))
                    {
                        Console.WriteLine("Error = {0}", Error);
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uses current-culture parsing and formatting: "25.4" gives "1.00000", and unparseable
        /// text gives "".
        /// </summary>
        public String ToInch(String millimeter)
        {
            double dValue = 0.0;
            String retVal = "";
            if (double.TryParse(millimeter, out dValue))
            {
                retVal = String.Format("{0:0.00000}", dValue / 25.4);
            }
            return retVal;
        }

        /// <summary>
        /// "1" gives "25.400"; unparseable text gives "".
        /// </summary>
        public String ToMm(String inches)
        {
            double dValue = 0.0;
            String retVal = "";
            if (double.TryParse(inches, out dValue))
            {
                retVal = String.Format("{0:0.000}", dValue * 25.4);
            }
            return retVal;
        }

        /// <summary>
        /// Rounded to whole psi: "1" gives "15"; unparseable text gives "".
        /// </summary>
        public String ToPSI(String bar)
        {
            double dValue = 0.0;
            String retVal = "";
            if (double.TryParse(bar, out dValue))
            {
                retVal = String.Format("{0:0}", dValue * 14.504);
            }
            return retVal;
        }

        /// <summary>
        /// "100" gives "6.89"; unparseable text gives "".
        /// </summary>
        public String ToBar(String psi)
        {
            double dValue = 0.0;
            String retVal = "";
            if (double.TryParse(psi, out dValue))
            {
                retVal = String.Format("{0:0.00}", dValue / 14.504);
            }
            return retVal;
        }
        /// <summary>
        /// Reads nvm{cutGroup}.xml into selectedNvm. If any PX or H2O value differs from NvmConsts
        /// and AppAsy names another assembly, the constants are restored and saved; if AppAsy names
        /// this assembly, the stored values are kept as custom. An exception after the load returns
        /// false with the loaded object already in selectedNvm.
        /// </summary>
        private bool DeserializeNVM()
        {


            String path = PlatformPath + Path.DirectorySeparatorChar + "LEPCC" + Path.DirectorySeparatorChar + "nvm" + cutGroup.ToString() + ".xml";
            if (File.Exists(path))
            {
                try
                {
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(SelectedNVM));
                        FileStream fstream = new FileStream(path, FileMode.Open,
                              FileAccess.Read, FileShare.ReadWrite);
                        selectedNvm = (SelectedNVM)ser.Deserialize(fstream);
                        fstream.Close();
                    }
                    if ((NvmConsts.LPX != selectedNvm.LPX) ||
                        (NvmConsts.CPX != selectedNvm.CPX) ||
                        (NvmConsts.NPX != selectedNvm.NPX) ||
                        (NvmConsts.CPX != selectedNvm.CPX) ||
                        (NvmConsts.WPX != selectedNvm.WPX) ||
                        (NvmConsts.H2OVDON != selectedNvm.H2OVDON) ||
                        (NvmConsts.H2OVACTIVE != selectedNvm.H2OACTIVE))
                    {
                        if (!selectedNvm.AppAsy.Equals(Assembly.GetAssembly(GetType()).FullName))
                        {
                            selectedNvm.LPX = NvmConsts.LPX;
                            selectedNvm.CPX = NvmConsts.CPX;
                            selectedNvm.NPX = NvmConsts.NPX;
                            selectedNvm.CPX = NvmConsts.CPX;
                            selectedNvm.WPX = NvmConsts.WPX;
                            selectedNvm.H2OVDON = NvmConsts.H2OVDON;
                            selectedNvm.H2OACTIVE = NvmConsts.H2OVACTIVE;
                            selectedNvm.AppAsy = Assembly.GetAssembly(GetType()).FullName;
                            UsingCustomPx = false;
                            SerializeNVM();
                        }
                        else
                        {
                            UsingCustomPx = true;
                        }
                    }
                    // Stamped every time but saved only on the next SerializeNVM.
                    selectedNvm.AppAsy = Assembly.GetAssembly(GetType()).FullName;

                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
            }
            return false;
        }
        /// <summary>
        /// Creates the LEPCC folder if needed and overwrites the group's NVM file with selectedNvm.
        /// </summary>
        private void SerializeNVM()
        {

            String path = PlatformPath + Path.DirectorySeparatorChar + "LEPCC" + Path.DirectorySeparatorChar + "nvm" + cutGroup.ToString() + ".xml";
            String foldpath = PlatformPath + Path.DirectorySeparatorChar + "LEPCC";

            XmlSerializer ser = new XmlSerializer(typeof(SelectedNVM));
            if (!Directory.Exists(foldpath))
            {
                Directory.CreateDirectory(foldpath);
            }
            FileStream fstream = new FileStream(path, FileMode.Create,
                  FileAccess.Write, FileShare.ReadWrite);
            ser.Serialize(fstream, selectedNvm);
            fstream.Close();

        }

        /// <summary>
        /// Sets all seven fields together, without each setter's own refresh. Once initialized, it
        /// refreshes the lists once and returns the delivery result, even when nothing changed.
        /// Before Initialize the fields are still updated, and false is returned.
        /// </summary>
        public bool SetGangOf7(ConsumableTypes conumable, string material, string current, string thickness, string units, bool marking, string markingGases)
        {
            bool retVal = false;
            if (_consumableType != conumable ||
                !_materialType.Equals(material) ||
                !_current.Equals(current) ||
                !_thickness.Equals(thickness) ||
                !_units.Equals(units) ||
                _marking != marking ||
                !_markingGases.Equals(markingGases))
            {
                _consumableType = conumable;
                _materialType = material;
                _current = current;
                _thickness = thickness;
                _units = units;
                _marking = marking;
                _markingGases = markingGases;

            }
            if (Initilized)
            {
                AttributesChanged();
                retVal = DeliverselectedRow();
            }
            return retVal;
        }

    }
}
