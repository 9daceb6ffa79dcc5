using System.Drawing;
using System.Resources;

namespace CLFServer
{
	/// <summary>
	/// The tray and window icons, read from AppResources.resx. CLFServer is shown while the bus is
	/// not operational, CLFServerOpMode once it is.
	/// </summary>
	internal static class AppResources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager("CLFServer.AppResources", typeof(AppResources).Assembly);

		internal static Icon CLFServer
		{
			get
			{
				return (Icon)resourceManager.GetObject("CLFServer");
			}
		}

		internal static Icon CLFServerOpMode
		{
			get
			{
				return (Icon)resourceManager.GetObject("CLFServerOpMode");
			}
		}
	}
}
