/*
 * Holds a table of settings, every one kept as text, and offers two views of it: a cutting view
 * and a marking view. ChartHeaders is the plain store, and it is written to and read from XML as
 * attributes. ChartCutRecord and ChartMarkRecord each take a ChartHeaders in their constructor and
 * copy a fixed subset of its values into a private ChartHeaders of their own. Each then compares
 * those values one by one in Equals. NvmConsts sits outside the namespace and only gives fixed
 * small-number settings.
 */
using System;

    /// <summary>
    /// Fields are static readonly rather than const, so they are set once when the type is first
    /// used. Because they are not compile-time constants, they cannot serve as switch case labels
    /// or attribute arguments.
    /// </summary>
    internal static class NvmConsts  {
        internal static readonly short NPX =      10 ;		//Table Number [5S] NP3 Nchk 999;	
        internal static readonly short LPX =      30 ;		//Layer Number [30S] Lyr Lchk 89;	
        internal static readonly short WPX =      5 ;		//Chart Number  [05S]  Chp Wchk ;	
        internal static readonly short CPX =      60 ;		//Comment [10<60S] Cmnt 89;	
        internal static readonly short H2OVDON    =     1   ; //DSC comm for OK to start HyP
        internal static readonly short H2OVACTIVE =     54  ; //DSC comm for HyP currently active
    }
        
namespace GarraRen
{
    /// <summary>
    /// Gives a snapshot of the cut-related subset of a ChartHeaders. Outside code can read it, but
    /// only code in the same assembly can change a value after construction.
    /// </summary>
    public class ChartCutRecord	
    {
        /// <summary>
        /// Each property stores nothing itself and reads and writes the matching property of the
        /// private copy c. A value set here therefore never reaches the ChartHeaders passed to the
        /// constructor.
        /// </summary>
        public string	ShieldGasType {get {return c.ShieldGasType;} internal set {c.ShieldGasType = value;}}
        public string 	PlasmaGasType {get {return c.PlasmaGasType;} internal set {c.PlasmaGasType = value;}}
        public string 	EdgeStart	{get {return c.EdgeStart;} internal set {c.EdgeStart = value;}}
        public string	Kerf	{get {return c.Kerf;} internal set {c.Kerf = value;}}
        public string	PierceTime	{get {return c.PierceTime;} internal set {c.PierceTime = value;}}
        public string	PierceHeight	{get {return c.PierceHeight;} internal set {c.PierceHeight = value;}}
        public string	CuttingHeight	{get {return c.CuttingHeight;} internal set {c.CuttingHeight = value;}}
        public string	TravelSpeed	{get {return c.TravelSpeed;} internal set {c.TravelSpeed = value;}}
        public string	ArcVoltage	{get {return c.ArcVoltage;} internal set {c.ArcVoltage = value;}}
        public string	ShieldPressure	{get {return c.ShieldPressure;} internal set {c.ShieldPressure = value;}}
        public string	PlasmaPressure	{get {return c.PlasmaPressure;} internal set {c.PlasmaPressure = value;}}
        public string	PostflowPressure {get {return c.PostflowPressure;} internal set {c.PostflowPressure = value;}}
        public string	PreflowPressure	{get {return c.PreflowPressure;} internal set {c.PreflowPressure = value;}}
        public string	isThicknessGauge {get {return c.isThicknessGauge;} internal set {c.isThicknessGauge = value;}}
        public string	Thickness	{get {return c.Thickness;} internal set {c.Thickness = value;}}
        public string	Quality	{get {return c.Quality;} internal set {c.Quality = value;}}
        public string   VA0     {get {return c.VA0;} internal set {c.VA0 = value;}}
        public string	VA1	    {get {return c.VA1;} internal set {c.VA1 = value;}}
        public string	VA2	    {get {return c.VA2;} internal set {c.VA2 = value;}}
        public string	VA3	    {get {return c.VA3;} internal set {c.VA3 = value;}}
        public string	VA4	    {get {return c.VA4;} internal set {c.VA4 = value;}}
        public string   S2DT    {get {return c.S2DT;} internal set {c.S2DT = value;}}
        public string	S3DT	{get {return c.S3DT;} internal set {c.S3DT = value;}}
        
        
        /// <summary>
        /// The boost and APC values follow the same forwarding pattern and stay raw text. For
        /// example, BoostM is not checked against its stated range and is not parsed into a number
        /// here.
        /// </summary>
        public string BoostCurrentSetpoint {get {return c.BoostCurrentSetpoint;} internal set {c.BoostCurrentSetpoint = value;}} //[303]	Boost Current Ammeter Setpoint
        public string BoostCurrentHold     {get {return c.BoostCurrentHold;} internal set {c.BoostCurrentHold = value;}} //[304]	Boost Current Hold Time (ms)
        public string BoostM			   {get {return c.BoostM;} internal set {c.BoostM = value;}} //[305]	Boost Traverse Speed Multiplier; FLOAT (0.25 .. 1.0)
        public string BoostShieldSetpoint  {get {return c.BoostShieldSetpoint;} internal set {c.BoostShieldSetpoint = value;}} //[306]	Boost Shield Pressure Setpoint
        public string BoostShieldHoldTime  {get {return c.BoostShieldHoldTime;} internal set {c.BoostShieldHoldTime = value;}} //[307]	Boost Shield Hold Time (ms)
        public string BoostPlasmaSetpoint  {get {return c.BoostPlasmaSetpoint;} internal set {c.BoostPlasmaSetpoint = value;}} //[308]	Boost Plasma Pressure Setpoint
        public string BoostPlasmaHoldTime  {get {return c.BoostPlasmaHoldTime;} internal set {c.BoostPlasmaHoldTime = value;}} //[309]	Boost Plasma Hold Time (ms)
        public string BoostPierceHeight    {get {return c.BoostPierceHeight;} internal set {c.BoostPierceHeight = value;}} //[310]	Boost Pierce Height (%)
        public string ApcAddChargeTime     {get {return c.ApcAddChargeTime;} internal set {c.ApcAddChargeTime = value;}} //[311]	APC ADD Charge Time (ms)
        public string ApcAddDispPress      {get {return c.ApcAddDispPress;} internal set {c.ApcAddDispPress = value;}} //[312]	APC ADD Dispersion Pressure (PSI)
        public string ApcAddDispTime       {get {return c.ApcAddDispTime;} internal set {c.ApcAddDispTime = value;}} //[313]	APC ADD Dispersion Time (ms)
        public string ApcCurtPiercePress   {get {return c.ApcCurtPiercePress;} internal set {c.ApcCurtPiercePress = value;}} //[314]	APC Curtain Pierce Pressure (PSI)
        public string ApcCurtPierceTime    {get {return c.ApcCurtPierceTime;} internal set {c.ApcCurtPierceTime = value;}} //[315]	APC Curtain Pierce Time (ms)
        public string CurrentOverride      {get {return c.CurrentOverride;} internal set {c.CurrentOverride = value;}} //[316]	Current Override (A)

        /// <summary>
        /// A new ChartHeaders per record, so every value not copied in the constructor keeps its
        /// default of "".
        /// </summary>
        private ChartHeaders c = new ChartHeaders();
		
        /// <summary>
        /// Copies 37 values through the internal setters into c. MarkingCurrent and IsMarking are
        /// never copied, so they stay "" and play no part in Equals. ch must not be null, or the
        /// first read throws NullReferenceException. Strings cannot be changed in place, so later
        /// edits to ch leave this record as it was.
        /// </summary>
        public ChartCutRecord(ChartHeaders ch) 
        {
			ShieldGasType = ch.ShieldGasType ;
			PlasmaGasType = ch.PlasmaGasType ;
			EdgeStart     = ch.EdgeStart     ;
			Kerf          = ch.Kerf          ;
			PierceTime    = ch.PierceTime    ;
			PierceHeight  = ch.PierceHeight  ;
			CuttingHeight = ch.CuttingHeight ;
			TravelSpeed   = ch.TravelSpeed   ;
			ArcVoltage    = ch.ArcVoltage    ;
			ShieldPressure= ch.ShieldPressure;
			PlasmaPressure= ch.PlasmaPressure;
			PostflowPressure = ch.PostflowPressure;
			PreflowPressure= ch.PreflowPressure;
			isThicknessGauge = ch.isThicknessGauge;
			Thickness     = ch.Thickness;
			Quality       = ch.Quality;
			VA0           = ch.VA0;
			VA1           = ch.VA1;
			VA2           = ch.VA2;
			VA3           = ch.VA3;
			VA4           = ch.VA4;
			S2DT          = ch.S2DT;
			S3DT          = ch.S3DT;
			
			BoostCurrentSetpoint =ch.BoostCurrentSetpoint;
			BoostCurrentHold     =ch.BoostCurrentHold    ;
			BoostM			     =ch.BoostM			     ;
			BoostShieldSetpoint  =ch.BoostShieldSetpoint ;
			BoostShieldHoldTime  =ch.BoostShieldHoldTime ;
			BoostPlasmaSetpoint  =ch.BoostPlasmaSetpoint ;
			BoostPlasmaHoldTime  =ch.BoostPlasmaHoldTime ;
			BoostPierceHeight    =ch.BoostPierceHeight   ;
			ApcAddChargeTime     =ch.ApcAddChargeTime    ;
			ApcAddDispPress      =ch.ApcAddDispPress     ;
			ApcAddDispTime       =ch.ApcAddDispTime      ;
			ApcCurtPiercePress   =ch.ApcCurtPiercePress  ;
			ApcCurtPierceTime    =ch.ApcCurtPierceTime   ;
			CurrentOverride      =ch.CurrentOverride     ;
        }
        
		/// <summary>
		/// Two cut records are equal only when all 37 copied values match. The "as" cast turns a
		/// null or any object of another type into a false result rather than an exception.
		/// </summary>
		public override bool Equals(object obj)
		{
            ChartCutRecord t = obj as ChartCutRecord;
            if (t == null)
                return false;
			
            // Each string.Equals call here is an ordinal, case-sensitive comparison, so "3" and
            // "3.0", or "N2" and "n2", count as different. The && chain stops at the first
            // mismatch. Every value on this side must be non-null, or NullReferenceException is
            // thrown; a null on t's side only makes the result false. With the ChartHeaders
            // defaults every value is "", so records built from two untouched headers compare
            // equal.
            if (	ShieldGasType.Equals (t.ShieldGasType) &&
					PlasmaGasType.Equals (t.PlasmaGasType) &&
					EdgeStart.Equals (t.EdgeStart) &&
					Kerf.Equals (t.Kerf) &&
					PierceTime.Equals (t.PierceTime) &&
					PierceHeight.Equals (t.PierceHeight) &&
					CuttingHeight.Equals (t.CuttingHeight) &&
					TravelSpeed.Equals (t.TravelSpeed) &&
					ArcVoltage.Equals (t.ArcVoltage) &&
					ShieldPressure.Equals (t.ShieldPressure) &&
					PlasmaPressure.Equals (t.PlasmaPressure) &&
					PostflowPressure.Equals (t.PostflowPressure) &&
					PreflowPressure.Equals (t.PreflowPressure) &&
					isThicknessGauge.Equals (t.isThicknessGauge) &&
					Thickness.Equals (t.Thickness) &&
					Quality.Equals (t.Quality) &&
					VA0    .Equals (t.VA0    ) &&
					VA1    .Equals (t.VA1    ) &&
					VA2    .Equals (t.VA2    ) &&
					VA3    .Equals (t.VA3    ) &&
					VA4    .Equals (t.VA4    ) &&
					S2DT   .Equals (t.S2DT   ) &&
					S3DT   .Equals (t.S3DT   ) &&
					
					BoostCurrentSetpoint.Equals (t.BoostCurrentSetpoint) &&
					BoostCurrentHold    .Equals (t.BoostCurrentHold    ) &&
					BoostM			    .Equals (t.BoostM			   ) &&
					BoostShieldSetpoint .Equals (t.BoostShieldSetpoint ) &&
					BoostShieldHoldTime .Equals (t.BoostShieldHoldTime ) &&
					BoostPlasmaSetpoint .Equals (t.BoostPlasmaSetpoint ) &&
					BoostPlasmaHoldTime .Equals (t.BoostPlasmaHoldTime ) &&
					BoostPierceHeight   .Equals (t.BoostPierceHeight   ) &&
					ApcAddChargeTime    .Equals (t.ApcAddChargeTime    ) &&
					ApcAddDispPress     .Equals (t.ApcAddDispPress     ) &&
					ApcAddDispTime      .Equals (t.ApcAddDispTime      ) &&
					ApcCurtPiercePress  .Equals (t.ApcCurtPiercePress  ) &&
					ApcCurtPierceTime   .Equals (t.ApcCurtPierceTime   ) &&
					CurrentOverride     .Equals (t.CurrentOverride     )
					)
			{
			    // Reached only when every one of the 37 pairs matched.
			    return true;
			}
			else
			{
			    return false;			
			}
		}

    }

    /// <summary>
    /// [Serializable] marks the type for runtime serialization. Each [XmlAttribute] makes
    /// XmlSerializer write the property as an attribute of the element, not as a child element. All
    /// values are strings, so any text read from XML is kept as it is.
    /// </summary>
    [Serializable]
    public class ChartHeaders	
    {
        [System.Xml.Serialization.XmlAttribute]
        public string	ShieldGasType {get;set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	PlasmaGasType {get;set;} =  "";
        /// <summary>
        /// MarkingCurrent is read only by ChartMarkRecord, where it appears as Current.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string	MarkingCurrent {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	EdgeStart	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	Kerf	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	PierceTime	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	PierceHeight	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	CuttingHeight	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	TravelSpeed	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	ArcVoltage	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	ShieldPressure	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	PlasmaPressure	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	PostflowPressure {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	PreflowPressure	{get; set;} =  "";
        /// <summary>
        /// The default is bool.ToString() of false, the string "False", not "". A header that never
        /// sets this value compares equal, through ChartCutRecord, to one whose XML holds
        /// isThicknessGauge="False", but not to one holding "false".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string	isThicknessGauge {get; set;} =  false.ToString();
        [System.Xml.Serialization.XmlAttribute]
        public string	Thickness	{get; set;} =  "";
        /// <summary>
        /// Neither record type copies IsMarking, so it affects only the stored and serialized
        /// table.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string   IsMarking  {get; set;} = "";
        [System.Xml.Serialization.XmlAttribute]
        public string	Quality	{get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string   VA0     {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	VA1	    {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	VA2	    {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	VA3	    {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	VA4	    {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string   S2DT    {get; set;} =  "";
        [System.Xml.Serialization.XmlAttribute]
        public string	S3DT	{get; set;} =  "";
        
        /// <summary>
        /// The numbered block is stored and serialized exactly like the fields above. Only
        /// ChartCutRecord copies it; the marking view ignores it.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string BoostCurrentSetpoint {get;set;} = "";//[303]	Boost Current Ammeter Setpoint
        [System.Xml.Serialization.XmlAttribute]
        public string BoostCurrentHold     {get;set;} = "";//[304]	Boost Current Hold Time (ms)
        [System.Xml.Serialization.XmlAttribute]
        public string BoostM			   {get;set;} = "";//[305]	Boost Traverse Speed Multiplier; FLOAT (0.25 .. 1.0)
        [System.Xml.Serialization.XmlAttribute]
        public string BoostShieldSetpoint  {get;set;} = "";//[306]	Boost Shield Pressure Setpoint
        [System.Xml.Serialization.XmlAttribute]
        public string BoostShieldHoldTime  {get;set;} = "";//[307]	Boost Shield Hold Time (ms)
        [System.Xml.Serialization.XmlAttribute]
        public string BoostPlasmaSetpoint  {get;set;} = "";//[308]	Boost Plasma Pressure Setpoint
        [System.Xml.Serialization.XmlAttribute]
        public string BoostPlasmaHoldTime  {get;set;} = "";//[309]	Boost Plasma Hold Time (ms)
        [System.Xml.Serialization.XmlAttribute]
        public string BoostPierceHeight    {get;set;} = "";//[310]	Boost Pierce Height (%)
        [System.Xml.Serialization.XmlAttribute]
        public string ApcAddChargeTime     {get;set;} = "";//[311]	APC ADD Charge Time (ms)
        [System.Xml.Serialization.XmlAttribute]
        public string ApcAddDispPress      {get;set;} = "";//[312]	APC ADD Dispersion Pressure (PSI)
        [System.Xml.Serialization.XmlAttribute]
        public string ApcAddDispTime       {get;set;} = "";//[313]	APC ADD Dispersion Time (ms)
        [System.Xml.Serialization.XmlAttribute]
        public string ApcCurtPiercePress   {get;set;} = "";//[314]	APC Curtain Pierce Pressure (PSI)
        [System.Xml.Serialization.XmlAttribute]
        public string ApcCurtPierceTime    {get;set;} = "";//[315]	APC Curtain Pierce Time (ms)
        [System.Xml.Serialization.XmlAttribute]
        public string CurrentOverride      {get;set;} = "";//[316]	Current Override (A)
    }

    /// <summary>
    /// Gives a read-only snapshot of the marking subset of a ChartHeaders. It exposes no setters,
    /// so after construction nothing outside the class can change its values.
    /// </summary>
    public class ChartMarkRecord	
    {
        /// <summary>
        /// Current is MarkingCurrent under another name. This is the one value this view shares
        /// with no property of ChartCutRecord.
        /// </summary>
        public string	Current{get {return c.MarkingCurrent;}}								
        public string	ShieldPressure{get {return c.ShieldPressure;}}							
        public string	PlasmaPressure{get {return c.PlasmaPressure;}}							
        public string	PostflowPressure{get {return c.PostflowPressure;}} 							
        public string	PreflowPressure{get {return c.PreflowPressure;}}							
        public string	TravelSpeed	{get {return c.TravelSpeed;}}							
        public string	ArcVoltage	{get {return c.ArcVoltage;}}							
        public string	ShieldGasType {get {return c.ShieldGasType;}}						
        public string	PlasmaGasType {get {return c.PlasmaGasType;}} 						
        /// <summary>
        /// MarkingHeight and PierceHeight_CMH are the stored CuttingHeight and PierceHeight under
        /// new names, so one header gives the same numbers to both views under different labels.
        /// </summary>
        public string	MarkingHeight{get {return c.CuttingHeight;}}							
        public string	PierceHeight_CMH{get {return c.PierceHeight;}}						
        public string	VA0     {get {return c.VA0    ;}}									
        public string	VA1	    {get {return c.VA1	  ;}}									
        public string	VA2	    {get {return c.VA2	  ;}}									
        public string	VA3	    {get {return c.VA3	  ;}}									
        public string	VA4	    {get {return c.VA4	  ;}}									
        public string	S2DT    {get {return c.S2DT   ;}}									
        public string	S3DT	{get {return c.S3DT   ;}}									
		
        /// <summary>
        /// Private copy filled only by the constructor. Fields it leaves alone, such as Kerf or the
        /// boost values, stay "".
        /// </summary>
        private ChartHeaders c = new ChartHeaders();
		
        /// <summary>
        /// Has no setters to go through, so it writes the 18 values straight into c. ch must not be
        /// null, or the first line throws NullReferenceException.
        /// </summary>
        public ChartMarkRecord(ChartHeaders ch) 
        {
			c.MarkingCurrent   =    ch.MarkingCurrent  ;
			c.ShieldPressure   =    ch.ShieldPressure  ;
			c.PlasmaPressure   =    ch.PlasmaPressure  ;
			c.PostflowPressure =    ch.PostflowPressure;
			c.PreflowPressure  =    ch.PreflowPressure ;
			c.TravelSpeed      =    ch.TravelSpeed     ;
			c.ArcVoltage       =    ch.ArcVoltage      ;
			c.ShieldGasType    =    ch.ShieldGasType   ;
			c.PlasmaGasType    =    ch.PlasmaGasType   ;
			c.CuttingHeight    =    ch.CuttingHeight   ;
			c.PierceHeight     =    ch.PierceHeight    ;
			c.VA0			   =	ch.VA0			   ;
			c.VA1			   =	ch.VA1			   ;
			c.VA2			   =	ch.VA2			   ;
			c.VA3			   =	ch.VA3			   ;
			c.VA4			   =	ch.VA4			   ;
			c.S2DT			   =	ch.S2DT			   ;
			c.S3DT 			   =	ch.S3DT			   ;
        }
		
		/// <summary>
		/// Two mark records are equal when their 18 exposed values match. A null or any object of
		/// another type gives false; a ChartCutRecord built from the same header is never equal to
		/// a ChartMarkRecord.
		/// </summary>
		public override bool Equals(object obj)
		{
            ChartMarkRecord t = obj as ChartMarkRecord;
            if (t == null)
                return false;
			
			// Ordinal, case-sensitive string comparisons with short-circuit on the first mismatch,
			// as in the cut record. Each value on this side must be non-null, while a null on t's
			// side only yields false. For example, ChartHeaders with MarkingCurrent "30" and "30 "
			// give unequal records.
			if (Current          .Equals (t.Current) &&
					ShieldPressure   .Equals (t.ShieldPressure) &&
					PlasmaPressure   .Equals (t.PlasmaPressure) &&
					PostflowPressure .Equals (t.PostflowPressure) &&
					PreflowPressure  .Equals (t.PreflowPressure) &&
					TravelSpeed      .Equals (t.TravelSpeed) &&
					ArcVoltage       .Equals (t.ArcVoltage) &&
					ShieldGasType    .Equals (t.ShieldGasType) &&
					PlasmaGasType    .Equals (t.PlasmaGasType) &&
					MarkingHeight    .Equals (t.MarkingHeight) &&
					PierceHeight_CMH .Equals (t.PierceHeight_CMH) &&
					VA0    			.Equals (t.VA0   ) &&
					VA1    			.Equals (t.VA1   ) &&
					VA2    			.Equals (t.VA2   ) &&
					VA3    			.Equals (t.VA3   ) &&
					VA4    			.Equals (t.VA4   ) &&
					S2DT   			.Equals (t.S2DT  ) &&
					S3DT   			.Equals (t.S3DT  )
						)
			{
			    // Reached only when all 18 values matched.
			    return true;
			}
			else
			{
			    return false;			
			}
		}

    }
}
