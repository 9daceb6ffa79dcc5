/*
 * Defines shared enumerations for consumables, gases, materials, systems and unit classes, and an
 * interface for a chart holding consumables, a revision and a code.
 */
namespace GarraRen
{
    public enum ConsumableTypes {Copper, Silver}
	public interface IPublishedChart
	{
		System.Collections.Generic.List<Consumable> Consumables { get; }
		string Revision { get; set; }
		string Code { get; set; }
	}
	public enum InputGases
	{
		NONE,
		N2,
		O2,
		H17,
		Air,
		Ar
	}

	public enum MaterialType
	{
		MSHR,
		MSCR,
		SS,
		SSH,
		ALU
	}

   
	public enum SystemTypes
	{
		// need to start with the default setting
		UNKNOWN, FL300HD
	}
	public enum UnitClass
	{
		/// <summary>
		/// Because IMPERIAL is zero, default(UnitClass) and unset fields are IMPERIAL, not
		/// UNDEFINED.
		/// </summary>
		UNDEFINED = -1,
		IMPERIAL = 0,
		METRIC = 1,
		TIME = 2,
		OVERRIDE = 3
	}
}
