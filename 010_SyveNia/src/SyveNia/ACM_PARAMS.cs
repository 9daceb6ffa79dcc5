/*
 * Holds one set of process values as public fields: 28 ushort fields followed by six uint fields.
 * ToString gives a short text summary of only six of them.
 */
namespace SyveNia
{
	public struct ACM_PARAMS
	{
		public ushort MATERIAL;
		public ushort THICKNESS;
		public ushort CURRENT;
		public ushort PROCESS;
		public ushort PREFLOW_PSI;
		public ushort PLASMA_GAS;
		public ushort PLASMA_PSI;
		public ushort SHIELD_GAS;
		public ushort SHIELD_PSI;
		public ushort CUT_ARC_VOLTS;
		public ushort CUT_HGT;
		public ushort CUT_PIERCE_HGT;
		public ushort CUT_TRAVEL_SPEED;
		public ushort CUT_PIERCE_TIME;
		public ushort CUT_TRANSFER_HGT;
		public ushort MARK_ARC_VOLTS;
		public ushort MARK_HGT;
		public ushort MARK_PIERCE_HGT;
		public ushort MARK_TRAVEL_SPEED;
		public ushort MARK_PIERCE_TIME;
		public ushort MARK_TRANSFER_HGT;
		public ushort ARC_OFF_DELAY;
		public ushort VMD_PROCESS;
		public ushort PLASMA_GAS_MARK;
		public ushort PLASMA_PSI_MARK;
		public ushort SHIELD_GAS_MARK;
		public ushort SHIELD_PSI_MARK;
		public ushort ACM_COMMAND;
		public uint	 THICKNESS2;
		public uint	 APC_COMMISSIONED;
		public uint	ARC_HOLD_ENABLED;
		public uint	ARC_HOLD_TTS;
		public uint	ADV_PIERCE;
		public uint	DisableDispenseAddative;

		/// <summary>
		/// Overload to string function
		/// </summary>
		public override string ToString()
		{
			string rstr = "";
			try
			{
				// Labels and values are joined with no separator. For example, MATERIAL 0 and
				// THICKNESS 250 produce "ACM_PARAMSM:0T:250C:…". The gas types and every field
				// after SHIELD_PSI are left out.
				rstr += "ACM_PARAMS";
				rstr += "M:" + MATERIAL.ToString();
				rstr += "T:" + THICKNESS.ToString();
				rstr += "C:" + CURRENT.ToString();
				rstr += "P:" + PROCESS.ToString();
				rstr += "PP:" + PLASMA_PSI.ToString();
				rstr += "SP:" + SHIELD_PSI.ToString();
			}
			catch
			{
			}

			return rstr;
		}
	}
}
