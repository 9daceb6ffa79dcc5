/*
 * Static, process-wide switches paired with string command codes. Each bool property starts false,
 * and any code can set it. Some codes, such as "0905", keep a leading zero that the matching
 * property name drops, so compare codes as strings.
 */
namespace MiraLio
{
	public static class StaticOptions
	{
		public const string OPT_42_CMD = "42";
		public const string OPT_1213_CMD = "1213";
		public const string OPT_421_CMD     = "421";
		public const string OPT_422_CMD     = "422";
		public const string OPT_423_CMD     = "423";
		public const string OPT_905_CMD     = "0905";
		public const string OPT_0617_CMD    = "0617";
		public const string OPT_513_CMD = "0513";
		
		public static bool Option1213 {get;set;}
		public static bool Option42 {get;set;}
		public static bool Option421 {get;set;}
		public static bool Option422 {get;set;}
		public static bool Option423 {get;set;}
		public static bool Option905 {get;set;}
		public static bool Option617 {get;set;}
		public static bool Option513 {get;set;}
	}
}
