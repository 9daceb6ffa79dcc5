/*
 * Holds fixed banner text as public lists of lines for a caller to print one row at a time;
 * nothing is computed, and each ASCIIHeaders instance gets its own lists.
 */
using System.Collections.Generic;

namespace CutLincAsciiHeaders
{
	/// <summary>
	/// Banner lines for the server log: the start banner (MivaVioHeader, then CutLincHeader) and
	/// the banners printed before a "#Warning" or "#Error" line.
	/// </summary>
	public class ASCIIHeaders
	{
		/// <summary>
		/// Rows are verbatim strings, so backslashes and backticks print exactly as they stand.
		/// </summary>
		public List<string> MivaVioHeader = new List<string>()
		{
			@" __  __ _            __     ___       ",
			@"|  \/  (_)_   ____ _ \ \   / (_) ___  ",
			@"| |\/| | \ \ / / _` | \ \ / /| |/ _ \ ",
			@"| |  | | |\ V / (_| |  \ V / | | (_) |",
			@"|_|  |_|_| \_/ \__,_|   \_/  |_|\___/ ",
		};

		public List<string> CutLincHeader = new List<string>()
		{
			@"  ____      _   _     _               ____                           ",
			@" / ___|   _| |_| |   (_)_ __   ___   / ___|  ___ _ ____   _____ _ __ ",
			@"| |  | | | | __| |   | | '_ \ / __|  \___ \ / _ \ '__\ \ / / _ \ '__|",
			@"| |__| |_| | |_| |___| | | | | (__    ___) |  __/ |   \ V /  __/ |   ",
			@" \____\__,_|\__|_____|_|_| |_|\___|  |____/ \___|_|    \_/ \___|_|   ",
		};

		/// <summary>
		/// Warning and Error share the same top and bottom frame lines and differ only in the
		/// middle label.
		/// </summary>
		public List<string> Warning = new List<string>()
		{
			@"+-----------------------------------------------------------------------+",
			@"|  W A R N I N G                                                        |",
			@"+-----------------------------------------------------------------------+",
		};

		public List<string> Error = new List<string>()
		{
			@"+-----------------------------------------------------------------------+",
			@"|  E R R O R                                                            |",
			@"+-----------------------------------------------------------------------+",
		};
	}
}
