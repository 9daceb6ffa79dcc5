/*
 * Builds a library of cut charts from this assembly's PublishedChart_ types and reconciles each
 * one with an XML copy under PlatformPath/BRITEVO. It lets a caller narrow one torch's chart by
 * consumable, material, current, thickness, units, marking and marking gases. Initialize must run
 * first: it stores the caller's callbacks, builds the library, restores the last torch from
 * nvm.xml and pushes every option list out through those callbacks. After that, each selector
 * property or SetGangOf7 rebuilds the current and thickness lists when a value changes, then
 * searches for a matching cut and marking record pair. The pair, or nulls, is reported through
 * FoundRecordAction, and a match is saved to nvm.xml. selectedChart, cutChartFile and the option
 * lists are shared mutable state that SetupLibrary, the selectors and the serializers all
 * overwrite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace GarraRen
{
    public class CutGroupChartManager
    {
        /// <summary>
        /// Charts keyed by torch system name, which is the type name with "PublishedChart_"
        /// removed; SetupLibrary clears and refills this dictionary on every rebuild.
        /// </summary>
        private Dictionary<string, ReleasedCharts> torchLibrary = new Dictionary<string, ReleasedCharts>();
        /// <summary>
        /// Assigned only in CompleteTorchLibrary, where it becomes a reference to torchLibrary
        /// rather than a copy of it.
        /// </summary>
        private Dictionary<string, ReleasedCharts> cloneLibrary = new Dictionary<string, ReleasedCharts>();


        /// <summary>
        /// The persisted selection. SerializeNVM writes it to nvm.xml, and DeserializeNVM replaces
        /// the whole instance.
        /// </summary>
        private SelectedNVM selectedNvm = new SelectedNVM();
        /// <summary>
        /// When true, thicknesses are filtered by the chosen current; when false, currents are
        /// filtered by the chosen thickness (see the two *AttrChanged methods).
        /// </summary>
        private bool _isChartLocked = false;
        /// <summary>
        /// Receives the cut record, the mark record, their two transfer heights and a metric flag
        /// from DeliverselectedRow, or nulls and false when no pair matches.
        /// </summary>
        private Action<ChartCutRecord, ChartMarkRecord, string, string, bool> FoundRecordAction;
        private Action<SelectedNVM> SelectedNVMAction;
        private Action<List<string>> AvailableMaterialsAction;
        /// <summary>
        /// Receives the current list, a flag that is true from CurrentAttrChanged and false from
        /// setupSelectionOptions, and a list of quality letters.
        /// </summary>
        private Action<List<string>, bool, List<char>> AvailableCurrentsAction;
        private Action<List<string>> AvailableThickenssesAction;
        private Action<List<string>> AvailableUnitsAction;
        private Action<List<string>> AvailableConsumableTypesAction;
        private ConsumableTypes _consumableType = ConsumableTypes.Copper;
        private bool _marking = false;
        private string _materialType = GarraRen.MaterialType.MSHR.ToString();
        private string _current = "30";
        private string _thickness = "";
        /// <summary>
        /// Starts as "UNDEFINED", which matches only unit blocks whose class contains that text,
        /// until Units is set or setupSelectionOptions forces "Imperial".
        /// </summary>
        private string _units = UnitClass.UNDEFINED.ToString().ToUpper();
        /// <summary>
        /// Expected in "PlasmaGas:ShieldGas" form, the same format built for the marking gas list
        /// and matched in DeliverselectedRow.
        /// </summary>
        private string _markingGases = "";

        /// <summary>
        /// The chart that the option lists and lookups read; DeserializeCollection and SetupLibrary
        /// also overwrite it while loading each torch.
        /// </summary>
        private ReleasedCharts selectedChart = new ReleasedCharts();
        /// <summary>
        /// The option lists are deduplicated in first-seen order and rebuilt in place. The same
        /// list instances are handed to the callbacks, so a handler that keeps one sees it cleared
        /// and refilled later.
        /// </summary>
        private List<string> availableMaterials = new List<string>();
        private List<string> availableCurrents = new List<string>();
        private List<string> availableThickensses = new List<string>();
        private List<string> availableUnits = new List<string>();
        private List<string> availableConsumables = new List<string>();
        private Action<List<string>> AvaliableMarkingGasesAction;
        private List<string> avaliableMarkingGases = new List<string>();
        /// <summary>
        /// A file name, not a path. It is resolved under PlatformPath/BRITEVO by
        /// DeserializeCollection and SerializeCollection and is switched per torch.
        /// </summary>
        private string cutChartFile = "";
        /// <summary>
        /// Set only through the obsolete ReleasedCharts setter; nothing shown clears it again.
        /// </summary>
        private bool isChartsUnlocked = false;
        /// <summary>
        /// Stays empty until a key is accepted by SelectedTorch or restored in Initialize.
        /// </summary>
        private string selectedTorch = "";

        /// <summary>
        /// Only stores the file name; no chart is loaded or written until Initialize runs.
        /// </summary>
        public CutGroupChartManager(string chartFileName ) 
        {
            this.cutChartFile = chartFileName;
        }

        public string CutChartFile
        {
            get { return cutChartFile; }
            private set 
            {
                cutChartFile = value; 
            }
        }
        /// <summary>
        /// When false, SetupLibrary uses only the built-in charts and reads or writes no chart
        /// files.
        /// </summary>
        public bool LibraryOpen { get; set; } = true;

        /// <summary>
        /// cloneLibrary becomes the same instance as torchLibrary, so the caller gets the live
        /// dictionary after it has been rebuilt. Reading this keeps selectedChart and
        /// cutChartFile on the selected torch.
        /// </summary>
        public Dictionary<string, ReleasedCharts> CompleteTorchLibrary
        {
            get 
            {
                // Each read rebuilds the library, which may read and rewrite every torch's XML
                // file. SetupLibrary leaves selectedChart and cutChartFile on the last torch it
                // processed, so both are saved here and restored afterwards.
                ReleasedCharts keptChart = selectedChart;
                string keptFile = cutChartFile;
                cloneLibrary = torchLibrary;
                SetupLibrary();
                // The rebuild creates new chart instances, so selectedChart is re-pointed at the
                // rebuilt entry for the selected torch; if that torch no longer exists, the saved
                // chart is kept.
                selectedChart = torchLibrary.ContainsKey(selectedTorch) ? torchLibrary[selectedTorch] : keptChart;
                cutChartFile = keptFile;
                return cloneLibrary;
            }
            private set 
            {
                torchLibrary = value;
            }
        }

        /// <summary>
        /// Returns a snapshot array; later rebuilds of the library do not change it.
        /// </summary>
        public string[] GetTorchLibKeys()
        {
            return torchLibrary.Keys.ToArray();
        }

        public string SelectedTorch
        {
            get
            {
                return selectedTorch;
            }
            set
            {
                // Null, the torch already selected and names that are not keys are all ignored, so
                // setting the same torch again does not refresh the option lists.
                if (value != null && !selectedTorch.Equals(value) && torchLibrary.Keys.Contains(value))
                {
                    selectedTorch = value;
                    selectedNvm.Torch = selectedTorch;
                    selectedChart = torchLibrary[selectedTorch];
                    // Points both collection serializers at this torch's chart file, for example
                    // "X.xml" for torch "X".
                    cutChartFile = selectedTorch+".xml";
                    // Rebuilds and publishes every option list for the new chart; this also resets
                    // the units selection to "Imperial".
                    setupSelectionOptions();
                }
            }
        }

        public string MismatchedFile { get; set; } = "";
        // Mono has no common documents folder and gives ""; the user's documents folder stands in there.
        public string PlatformPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) is var d && d != "" ? d : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
#pragma warning disable CS0419
        /// <summary>
        /// With the error flag set to true, any code that uses this property fails to compile;
        /// reflection can still reach it.
        /// </summary>
        [Obsolete("This property is obsolete, Please use the FullLibrary property instead.", true)]
        public object ReleasedCharts {
            get 
            {
#pragma warning restore CS0419
                // Returns the live selected chart only after the setter has received the expected
                // string; otherwise it returns a new, empty chart.
                if (isChartsUnlocked)
                {
                    return selectedChart;
                }
                else
                {
                    return new ReleasedCharts();
                }
            }
            set 
            { 
                // Any other value, including a non-string, leaves the flag as it is.
                if(value is string && (value as string).Equals("~12 Sample Road~")) 
                {
                    isChartsUnlocked = true;
                }
            }
        }
        /// <summary>
        /// Rebuilds the library from every type in this assembly whose namespace contains "GarraRen"
        /// and whose name contains "PublishedChart_". Each such type must implement IPublishedChart
        /// and have a parameterless constructor, or the cast or CreateInstance throws.
        /// </summary>
        private void SetupLibrary()
        {
            // Cleared first so that repeated rebuilds from CompleteTorchLibrary do not hit
            // duplicate keys in Add.
            torchLibrary.Clear();
            // The namespace test is a substring match, so nested namespaces such as GarraRen.Sub
            // are included as well.
            Type[] publishChartList = Assembly.GetAssembly(typeof(CutGroupChartManager)).GetTypes().Where(t => t.Namespace != null && t.Namespace.Contains("GarraRen")).ToArray();

            //searching classes for releasable charts
            foreach(Type _t in publishChartList)
            {
                // This is also a substring test. A type named APublishedChart_B is included and
                // becomes system name "AB", because Replace removes every occurrence.
                if (_t.Name.Contains("PublishedChart_"))
                {
                    // If two matching types produce the same system name, for example in different
                    // namespaces, the later Add throws ArgumentException.
                    String systemName = _t.Name.Replace("PublishedChart_", "");
                    IPublishedChart ipubChart = (IPublishedChart)Activator.CreateInstance(_t);

                    ReleasedCharts publishChart = new ReleasedCharts();
                    publishChart.Version = ipubChart.Revision;
                    publishChart.Code = Convert.ToInt32(ipubChart.Code);
                    publishChart.SystemType = systemName;

                    foreach (Consumable i_cons in ipubChart.Consumables)
                    {
                        publishChart.Charts.Add(i_cons);
                    }
                    if (LibraryOpen)
                    {
                        // The target file is set before reading so that DeserializeCollection and
                        // SerializeCollection both use this torch's file.
                        cutChartFile = systemName + ".xml";
                        // On success, selectedChart now holds the disk copy, which the branches
                        // below compare with the built-in chart.
                        if (DeserializeCollection())
                        {
                            // When the code and revision both match, the disk copy is kept along
                            // with any edits it carries.
                            if(publishChart.Code == selectedChart.Code && publishChart.Version.Equals(selectedChart.Version))
                            {
                                torchLibrary.Add(systemName, selectedChart);
                            }
                            else 
                            {
                                // A disk revision that is exactly two characters and starts with
                                // "Z", such as "Z1", is kept even when it differs from the
                                // built-in chart. Any other mismatch, such as disk "B" against
                                // built-in "C", is replaced by the built-in chart and saved.
                                if (selectedChart.Version.StartsWith("Z") && selectedChart.Version.Length == 2)
                                {
                                    torchLibrary.Add(systemName, selectedChart);
                                }
                                else
                                {
                                    selectedChart = publishChart;
                                    torchLibrary.Add(systemName, selectedChart);
                                    SerializeCollection();
                                }
                            }
                        }
                        else
                        {
                            // With no readable file, the built-in chart is written to disk and
                            // added to torchLibrary.
                            selectedChart = publishChart;
                            torchLibrary.Add(systemName, selectedChart);
                            SerializeCollection();
                        }
                    }
                    else
                    {
                        // The built-in chart is used alone; selectedChart ends on the last torch
                        // added.
                        torchLibrary.Add(systemName, publishChart);
                        selectedChart = publishChart;
                    }
                    
                }
            }
        }
        /// <summary>
        /// Publishes the current list. When unlocked, it adds one entry per record of the chosen
        /// material and units whose thickness equals Thickness, keeps duplicates, and adds a
        /// quality letter for each non-marking record. When locked, it sends the distinct ratings
        /// for the material, ignores units and thickness, and sends no qualities.
        /// </summary>
        private void CurrentAttrChanged()
        {
            List<Char> qualities = new List<Char>();
            List<String> currents = new List<String>();
            if (!ChartLocked)
            {

                foreach (Consumable _consumable in selectedChart.Charts)
                {
                    // The material match is case-sensitive here but case-insensitive in
                    // ThicknessAttrChanged.
                    if (_consumable.Material == _materialType)
                    {
                        foreach (ChartUnitGroup _unitClass in _consumable.UnitBlocks)
                        {
                            // The units match is a case-insensitive substring test, so "Metric"
                            // matches a class containing "METRIC".
                            if (_unitClass.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                            {
                                foreach (ChartHeaders _units in _unitClass.Records)
                                {
                                    if (_units.Thickness == Thickness)
                                    {
                                        // Marking records add a current but no quality, so the two
                                        // lists sent to the callback can differ in length.
                                        currents.Add(_consumable.ConsumableAmpRaiting);
                                        // IsMarking is parsed with Convert.ToBoolean here. The
                                        // quality is the first character of the record's Quality
                                        // text, or '\0' when that text is empty.
                                        if (!Convert.ToBoolean(_units.IsMarking))
                                            qualities.Add(_units.Quality.Length>0 ? _units.Quality.ToCharArray()[0] : '\0');
                                    }
                                }
                            }
                        }
                    }
                }
                AvailableCurrentsAction?.Invoke(currents,true,qualities);
            }
            else
            {
                availableCurrents.Clear();
                foreach (Consumable _consumable in selectedChart.Charts)
                {
                    if (_consumable.Material == _materialType && !availableCurrents.Contains(_consumable.ConsumableAmpRaiting))
                    {
                        availableCurrents.Add(_consumable.ConsumableAmpRaiting);
                    }
                }
                AvailableCurrentsAction?.Invoke(availableCurrents,true, new List<char>());
            }
        }

        /// <summary>
        /// Publishes the distinct thicknesses for the material and units, where the material match
        /// ignores case. When the chart is locked, only consumables rated at Current count.
        /// </summary>
        private void ThicknessAttrChanged()
        {
            availableThickensses.Clear();
            foreach (Consumable _consumable in selectedChart.Charts)
            {
                if (!ChartLocked || _consumable.ConsumableAmpRaiting == Current)
                {
                    if (_consumable.Material.ToUpper() == _materialType.ToUpper())
                    {
                        foreach (ChartUnitGroup _unitClass in _consumable.UnitBlocks)
                        {
                            if (_unitClass.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                            {
                                foreach (ChartHeaders _units in _unitClass.Records)
                                {
                                    // Only the exact text "0" is skipped, so a thickness written
                                    // as "0.0" is still listed.
                                    if (!availableThickensses.Contains(_units.Thickness) && _units.Thickness.CompareTo("0") != 0)
                                    {
                                        availableThickensses.Add(_units.Thickness);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            AvailableThickenssesAction?.Invoke(availableThickensses);
        }

        /// <summary>
        /// Both lists are always rebuilt, and each reads the other selector's stored value rather
        /// than the list just built. The branch only decides which callback fires first: locked
        /// sends thicknesses first, unlocked sends currents first.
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
        /// Searches selectedChart for a cut record and a marking record that fit every selector. On
        /// success it saves the selection and reports the pair; otherwise it reports nulls.
        /// </summary>
        private void DeliverselectedRow()
        {
            // The material and amp rating must match exactly, with case. The consumable type is
            // recorded in the NVM but does not filter the consumables.
            var consumables = selectedChart.Charts.FindAll(X => X.Material == _materialType).FindAll(X => X.ConsumableAmpRaiting == _current);

            // Cleared first so that a failed search leaves no stale consumable.
            SelectedConsumable = null;

            ChartCutRecord cutRecord = null;
            ChartMarkRecord markRecord = null;
            String cutTransferHeight = "";
            String markTransferHeight = "";

            // cutRecord and markRecord persist across consumables and unit blocks, so the pair can
            // come from different blocks. A later match replaces an earlier one until both are
            // set.
            foreach (var consumable in consumables)
            {
                foreach (var unit in consumable.UnitBlocks)
                {
                    if (unit.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                    {
                        foreach (var record in unit.Records)
                        {
                            // Only the exact text "true" counts as marking in this comparison.
                            if (record.IsMarking == "true")
                            {
                                // Uses the same "Plasma:Shield" key format as the marking gas
                                // list, so MarkingGases must be one of those entries to match.
                                string marking = string.Format("{0}:{1}", record.PlasmaGasType, record.ShieldGasType);
                                if (_markingGases.Equals(marking))
                                {
                                    markRecord = new ChartMarkRecord(record);
                                    markTransferHeight = unit.TransferHeight;
                                }

                            }
                            else if(record.Thickness.CompareTo(_thickness) == 0)
                            {
                                cutRecord = new ChartCutRecord(record);
                                cutTransferHeight = unit.TransferHeight;
                            }
                            // Checked after every record, so the first record that completes the
                            // pair ends the search.
                            if (cutRecord != null && markRecord != null)
                            {
                                SelectedConsumable = consumable;
                                selectedNvm.Torch = SelectedTorch;
                                selectedNvm.Consumable = _consumableType.ToString();
                                selectedNvm.Material = _materialType;
                                selectedNvm.Units = _units;
                                selectedNvm.Current = _current;
                                // Stored as "True" or "False" from bool.ToString; the marking flag
                                // itself takes no part in the search.
                                selectedNvm.Marking = _marking.ToString();
                                selectedNvm.Thickness = _thickness;
                                selectedNvm.MarkingGasses = _markingGases;
                                // Every successful match rewrites nvm.xml, and an IO failure there
                                // propagates to the setter that started the search.
                                SerializeNVM();
                                


                                // The metric flag comes from the unit block of the record that
                                // completed the pair, using a case-sensitive "Metric" test.
                                FoundRecordAction.Invoke(cutRecord, markRecord, cutTransferHeight, markTransferHeight, (unit.UnitsClass.Contains("Metric") ? true : false));
                                return;
                            }
                        }
                    }
                }
            }
            // When no pair is found, the handler gets nulls and false, and nvm.xml is not written.
            FoundRecordAction?.Invoke(null, null, null, null, false);
        }

        /// <summary>
        /// Each set writes nvm.xml immediately; no option lists or lookup are refreshed.
        /// </summary>
        public bool UsingAPC
        {
            get
            {
                return selectedNvm.UsingAPC;
            }
            set
            {
                selectedNvm.UsingAPC = value;
                SerializeNVM();
            }
        }
        /// <summary>
        /// Set by DeliverselectedRow to the consumable in which the cut and mark pair was
        /// completed, and null otherwise.
        /// </summary>
        public Consumable SelectedConsumable { get; private set; }
        /// <summary>
        /// This setter works like the other selector setters below. Lists are rebuilt only when the
        /// value really changes, but the record lookup runs on every set, so assigning the same
        /// value still searches and may rewrite nvm.xml.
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
                }
                DeliverselectedRow();
            }
        }
        public String Units
        {
            get
            {
                return _units;
            }
            set
            {
                if(_units != value)
                {
                    _units = value;
                    AttributesChanged();
                }
                DeliverselectedRow();
            }
        }
        /// <summary>
        /// Changing the lock swaps which of current and thickness filters the other.
        /// </summary>
        public bool ChartLocked
        {
            get
            {
                return _isChartLocked;
            }
            set
            {
                if (_isChartLocked != value)
                {
                    _isChartLocked = value;
                    AttributesChanged();
                }
                DeliverselectedRow();
            }
        }
        public String Current
        {
            get
            {
                return _current;
            }
            set
            {
                if(_current != value)
                {
                    _current = value;
                    AttributesChanged();
                }
                DeliverselectedRow();
            }
        }
        /// <summary>
        /// Compared as exact text with each record's thickness, so "0.25" and ".25" are different
        /// selections.
        /// </summary>
        public String Thickness
        {
            get 
            {
                return _thickness;
            }
            set 
            {
                string inpValue = value;
                if (_thickness != inpValue)
                {
                    _thickness = inpValue;
                    AttributesChanged();
                }

                DeliverselectedRow();
            }
        }
        public String MarkingGases
        {
            get
            {
                return _markingGases;
            }
            set
            {
                string inpValue = value;
                if (_markingGases != inpValue)
                {
                    _markingGases = value;
                    AttributesChanged();
                }

                DeliverselectedRow();
            }

        }
        /// <summary>
        /// Changing the type rebuilds the lists and reruns the lookup, but neither one filters by
        /// consumable type.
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
                }
                DeliverselectedRow();
            }
        }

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
                }
                DeliverselectedRow();
            }
        }

        /// <summary>
        /// Revision and Code read whichever chart is currently selected.
        /// </summary>
        public String Revision { get { return selectedChart.Version; } }
        public String Code { get { return selectedChart.Code.ToString(); } }

        /// <summary>
        /// Set only at the end of the first Initialize and used to skip every later initialization.
        /// </summary>
        public Boolean Initilized { get; private set; }
        /// <summary>
        /// Parses with the current culture and returns "" for text it cannot parse. Example: "25.4"
        /// gives 25.4 / 25.4 = 1, returned as "1.00000".
        /// </summary>
        public String ToInch(String millimeter)
        {
            Double milli = 0.0;
            if (Double.TryParse(millimeter, out milli))
            {
                return String.Format("{0:0.00000}", (milli / 25.4));
            }
            return "";
        }
        /// <summary>
        /// Example: "1" gives 1 * 25.4, returned as "25.400"; unparsable input gives "".
        /// </summary>
        public String ToMm(String inches)
        {
            Double inch = 0.0;
            if (Double.TryParse(inches, out inch))
            {
                return String.Format("{0:0.000}", (inch * 25.4));
            }
            return "";
        }
        /// <summary>
        /// Uses 14.504 psi per bar and rounds to a whole number. Example: "2" gives 29.008,
        /// returned as "29".
        /// </summary>
        public String ToPSI(String bar)
        {
            Double num = 0.0;
            if (Double.TryParse(bar, out num))
            {
                return String.Format("{0:0}", (num * 14.504));
            }
            return "";
        }
        /// <summary>
        /// Example: "100" gives 100 / 14.504 ≈ 6.8946, returned as "6.89".
        /// </summary>
        public String ToBar(String psi)
        {
            Double num = 0.0;
            if (Double.TryParse(psi, out num))
            {
                return String.Format("{0:0.00}", (num / 14.504));
            }
            return "";
        }


        /// <summary>
        /// Reads &lt;PlatformPath&gt;/BRITEVO/&lt;cutChartFile&gt; into selectedChart. Any
        /// exception is written to the console and returns false, leaving selectedChart unchanged.
        /// </summary>
        internal bool DeserializeCollection()
        {
            // The path is PlatformPath, a separator, "BRITEVO", a separator and the file name.
            string programdata = PlatformPath;
            string BRITEVOPath = programdata+Path.DirectorySeparatorChar+"BRITEVO"+Path.DirectorySeparatorChar;
            string dbPath = BRITEVOPath + cutChartFile;

            // A missing file returns false without touching selectedChart.
            if(File.Exists(dbPath) )
            {
             
                try
                {
                    // Serializer init.
                    XmlSerializer serializer = new XmlSerializer(typeof(ReleasedCharts));
                    // Read file.
                    FileStream fs = new FileStream(dbPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);

                    // Deserialize.
                    selectedChart = (ReleasedCharts)serializer.Deserialize(fs);
                    fs.Close();
                    return true;
                }
                catch (Exception ee)
                {
                    Console.WriteLine(ee.ToString());
                }
            }
            return false;
        }
        /// <summary>
        /// Writes selectedChart to BRITEVO/cutChartFile, creates the folder when needed and
        /// truncates any existing file. Errors are not caught, so callers must set cutChartFile and
        /// selectedChart beforehand and handle IO failures.
        /// </summary>
        internal void SerializeCollection()
        {
            string programdata = PlatformPath;
            string BRITEVOPath = programdata+Path.DirectorySeparatorChar+"BRITEVO"+Path.DirectorySeparatorChar;
            string dbPath = BRITEVOPath + cutChartFile;
            //Directory Create
            if (!Directory.Exists(BRITEVOPath))
            {
                Directory.CreateDirectory(BRITEVOPath);
            }
            // Serializer init.
            XmlSerializer serializer = new XmlSerializer(typeof(ReleasedCharts));
            // File init.
            FileStream fs = new FileStream(dbPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

            // Serialization.
            serializer.Serialize(fs, selectedChart);
            fs.Close();
        }

        /// <summary>
        /// Only the first call does anything beyond the null check. Later calls with non-null
        /// handlers return without changing state.
        /// </summary>
        public void Initialize(
            Action<List<string>> AvailableMaterialsHandler,
            Action<List<string>, bool, List<char>> AvailableCurrentsHandler,
            Action<List<string>> AvailableThickenssesHandler,
            Action<List<string>> AvailableUnitsHandler,
            Action<List<string>> AvailableConsumableTypesHandler,
            Action<List<string>> AvaliableMarkingGasesHandler,
            Action<ChartCutRecord, ChartMarkRecord, string, string, bool> FoundRecordHandler,
            Action<SelectedNVM> SelectedNvmHandler
            )
        {
            if (    AvailableMaterialsHandler == null ||
                    AvailableCurrentsHandler == null ||
                    AvailableThickenssesHandler == null ||
                    AvailableUnitsHandler == null ||
                    AvailableConsumableTypesHandler == null ||
                    FoundRecordHandler == null ||
                    SelectedNvmHandler == null)
            {
                throw new Exception("CutGroupChartManager received null parameter.");
            }

            if (!Initilized)
            {
                // Each handler is kept only when none is stored yet; before initialization all are
                // null, so the arguments are used.
                AvailableMaterialsAction = AvailableMaterialsAction == null ? AvailableMaterialsHandler : AvailableMaterialsAction;
                AvailableCurrentsAction = AvailableCurrentsAction == null ? AvailableCurrentsHandler : AvailableCurrentsAction;
                AvailableThickenssesAction = AvailableThickenssesAction == null ? AvailableThickenssesHandler : AvailableThickenssesAction;
                AvailableUnitsAction = AvailableUnitsAction == null ? AvailableUnitsHandler : AvailableUnitsAction;
                AvailableConsumableTypesAction = AvailableConsumableTypesAction == null ? AvailableConsumableTypesHandler : AvailableConsumableTypesAction;
                AvaliableMarkingGasesAction = AvaliableMarkingGasesAction == null ? AvaliableMarkingGasesHandler : AvaliableMarkingGasesAction;
                FoundRecordAction = FoundRecordAction == null ? FoundRecordHandler : FoundRecordAction;
                SelectedNVMAction = SelectedNVMAction == null ? SelectedNvmHandler : SelectedNVMAction;

                // The library is built before nvm.xml is read so that the stored torch can be
                // checked against its keys.
                SetupLibrary();
                if (DeserializeNVM())
                {
                    // Array.Find returns null for a string array when no key matches the stored
                    // torch.
                    if (Array.Find(torchLibrary.Keys.ToArray(), X => X.Equals(selectedNvm.Torch)) == null)
                    {
                        // If the stored torch is not in the library, no torch is selected and
                        // selectedChart stays wherever SetupLibrary left it.
                        selectedTorch = "";
                    }
                    else
                    {
                        // Goes through the setter, which loads the chart, sets cutChartFile and
                        // rebuilds the option lists.
                        SelectedTorch = selectedNvm.Torch;
                    }
                }
                else
                {
                    // With no readable nvm.xml, a selection is seeded from the first entry of each
                    // option list and saved.
                    try
                    {
                        selectedNvm.Torch = torchLibrary.Keys.ToArray()[0].ToString();
                        selectedNvm.Consumable = availableConsumables[0];
                        selectedNvm.Material = availableMaterials[0];
                        selectedNvm.Units = availableUnits[0];
                        selectedNvm.Current = availableCurrents[0];
                        selectedNvm.Marking = false.ToString();
                        selectedNvm.Thickness = availableThickensses[0];
                        selectedNvm.MarkingGasses = avaliableMarkingGases[0];
                        SerializeNVM();
                    }
                    catch 
                    {
                        // If the library or any option list is empty, indexing throws and every
                        // field is blanked instead; nothing is saved in that case.
                        selectedNvm.Torch = "";
                        selectedNvm.Consumable = "";
                        selectedNvm.Material = "";
                        selectedNvm.Units = "";
                        selectedNvm.Current = "";
                        selectedNvm.Marking = "";
                        selectedNvm.Thickness = "";
                        selectedNvm.MarkingGasses = "";
                    }

                    // The handler gets the seeded NVM here and gets it again after the option
                    // lists are rebuilt below.
                    SelectedNVMAction?.Invoke(selectedNvm);
                }
                // Set on the field directly, bypassing ChartLocked, so no lists are rebuilt and no
                // lookup runs.
                _isChartLocked = false;
                
                // Publishes all option lists for selectedChart. Only the torch from nvm.xml is
                // applied to this object; the other stored choices reach the caller through
                // SelectedNVMAction.
                setupSelectionOptions();
                SelectedNVMAction?.Invoke(selectedNvm);
                Initilized = true;
            }
        }

        /// <summary>
        /// Rebuilds and publishes the units, consumable types, materials, currents, marking gases
        /// and thicknesses from every consumable in selectedChart. Each list is deduplicated in
        /// first-seen order.
        /// </summary>
        private void setupSelectionOptions()
        {
            //setup available units
            availableUnits.Clear();

            foreach (Consumable _consumable in selectedChart.Charts)
            {
                foreach (ChartUnitGroup _unitClass in _consumable.UnitBlocks)
                {
                    // The test is case-sensitive: any class without "Metric", including "METRIC"
                    // or "UNDEFINED", is listed as "Imperial".
                    string unitString = _unitClass.UnitsClass.Contains("Metric") ? "Metric" : "Imperial";

                    if (!availableUnits.Contains(unitString))
                    {
                        availableUnits.Add(unitString);
                    }
                }
            }
            AvailableUnitsAction?.Invoke(availableUnits);

            //setup available Consumables
            availableConsumables.Clear();

            foreach (Consumable _consumable in selectedChart.Charts)
            {
                if (!availableConsumables.Contains(_consumable.ConsumableType))
                {
                    availableConsumables.Add(_consumable.ConsumableType);
                }
            }
            AvailableConsumableTypesAction?.Invoke(availableConsumables);
            //setup available Materials
            availableMaterials.Clear();

            foreach (Consumable _consumable in selectedChart.Charts)
            {
                if (!availableMaterials.Contains(_consumable.Material))
                {
                    availableMaterials.Add(_consumable.Material);
                }
            }
            AvailableMaterialsAction?.Invoke(availableMaterials);
            //setup available Currents
            availableCurrents.Clear();

            foreach (Consumable _consumable in selectedChart.Charts)
            {
                if (!availableCurrents.Contains(_consumable.ConsumableAmpRaiting))
                {
                    availableCurrents.Add(_consumable.ConsumableAmpRaiting);
                }
            }
            List<Char> _availableQualities = new List<Char>();
            // Currents are sent unfiltered, with false and an empty quality list, unlike
            // CurrentAttrChanged, which passes true.
            AvailableCurrentsAction?.Invoke(availableCurrents,false, _availableQualities);
            //setup available Marking Gasses
            avaliableMarkingGases.Clear();
            foreach (Consumable _consumable in selectedChart.Charts)
            {
                foreach (ChartUnitGroup _unitClass in _consumable.UnitBlocks)
                {
                    foreach (ChartHeaders _units in _unitClass.Records)
                    {
                        if (_units.IsMarking == "true")
                        {
                            string marking = string.Format("{0}:{1}", _units.PlasmaGasType,_units.ShieldGasType);
                            if (!avaliableMarkingGases.Contains(marking))
                            {
                                avaliableMarkingGases.Add(marking);
                            }
                        }
                    }

                }
            }
            // Marking gases are gathered from every marking record of every consumable and unit
            // block, regardless of the current material or units.
            AvaliableMarkingGasesAction?.Invoke(avaliableMarkingGases);

            //setup available Thickness
            availableThickensses.Clear();

            // Overwrites the units selection without AttributesChanged or a lookup. Thicknesses
            // are then taken only from unit blocks whose class contains "IMPERIAL" in any case.
            _units = "Imperial";

            foreach (Consumable _consumable in selectedChart.Charts)
            {
                foreach (ChartUnitGroup _unitClass in _consumable.UnitBlocks)
                {
                    if (_unitClass.UnitsClass.ToUpper().Contains(_units.ToUpper()))
                    {
                        foreach (ChartHeaders _units in _unitClass.Records)
                        {
                            // As in ThicknessAttrChanged, only the exact text "0" is excluded.
                            if (!availableThickensses.Contains(_units.Thickness) && _units.Thickness.CompareTo("0") != 0)
                            {
                                availableThickensses.Add(_units.Thickness);
                            }
                        }
                    }
                }
            }
            AvailableThickenssesAction?.Invoke(availableThickensses);
        }

        /// <summary>
        /// Replaces selectedNvm with the contents of BRITEVO/nvm.xml. A missing or unreadable file
        /// returns false and leaves it as it was, and errors are only written to the console.
        /// </summary>
        private Boolean DeserializeNVM()
        {
            string programdata = PlatformPath;
            string BRITEVOPath = programdata+Path.DirectorySeparatorChar+"BRITEVO"+Path.DirectorySeparatorChar;
            string dbPath = BRITEVOPath + "nvm.xml";

            if (File.Exists(dbPath))
            {

                try
                {
                    // Serializer init.
                    XmlSerializer serializer = new XmlSerializer(typeof(SelectedNVM));
                    // Read file.
                    FileStream fs = new FileStream(dbPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);

                    // Deserialize.
                    selectedNvm = (SelectedNVM)serializer.Deserialize(fs);
                    fs.Close();
                    return true;
                }
                catch (Exception ee)
                {
                    Console.WriteLine(ee.ToString());
                }
            }
            return false;
        }
        /// <summary>
        /// Overwrites BRITEVO/nvm.xml with selectedNvm and creates the folder when needed;
        /// exceptions are not caught here.
        /// </summary>
        private void SerializeNVM()
        {
            string programdata = PlatformPath;
            string BRITEVOPath = programdata+Path.DirectorySeparatorChar+"BRITEVO"+Path.DirectorySeparatorChar;
            string dbPath = BRITEVOPath + "nvm.xml";
            // Serializer init.
            XmlSerializer serializer = new XmlSerializer(typeof(SelectedNVM));
            //Directory.Create
            if (!Directory.Exists(BRITEVOPath))
            {
                Directory.CreateDirectory(BRITEVOPath);
            }
            // File init.
            FileStream fs = new FileStream(dbPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

            // Serialization.
            serializer.Serialize(fs, selectedNvm);
            fs.Close();
        }

        /// <summary>
        /// Applies all seven selectors at once and refreshes the lists and lookup once, but only if
        /// at least one value differed; returns whether any did. Unlike the single setters, an
        /// unchanged call runs no lookup and writes nothing.
        /// </summary>
        public bool SetGangOf7(ConsumableTypes conumable, string material, string current, string thickness, string units, bool marking, string markingGases)
        {
            bool changed = false;
            // Each step assigns the new value and yields true when it differs, otherwise it keeps
            // the earlier result. Example: if only current differs ("45" against "30"), changed
            // ends true and one refresh runs.
            changed = _consumableType != conumable ?
                new Func<bool>(() => { _consumableType = conumable; return true; }).Invoke() : changed;

            changed = !_materialType.Equals(material) ?
                new Func<bool>(() => { _materialType = material; return true; }).Invoke() : changed;

            changed = !_current.Equals(current) ?
                new Func<bool>(() => { _current = current; return true; }).Invoke() : changed;

            changed = !_thickness.Equals(thickness) ?
                new Func<bool>(() => { _thickness = thickness; return true; }).Invoke() : changed;

            changed = !_units.Equals(units) ?
                new Func<bool>(() => { _units = units; return true; }).Invoke() : changed;
            changed = _marking != marking ?
                new Func<bool>(() => { _marking = marking; return true; }).Invoke() : changed;
            changed = !_markingGases.Equals(markingGases) ?
                new Func<bool>(() => { _markingGases = markingGases; return true; }).Invoke() : changed;

            if (changed)
            {
                AttributesChanged();
                DeliverselectedRow();
            }

            return changed;
        }
    }
}
