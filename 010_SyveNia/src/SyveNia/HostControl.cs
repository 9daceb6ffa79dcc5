/*
 * Declares the shared types: a mode enum for cutting, marking and grid, bit-flag workflow options,
 * a small command enum and two interfaces. HostControl's members initialize and return a
 * FineLineAVM and accept cut and mark chart records. IChartAdapter is the contract that
 * VmdChartAdapter fulfils to turn chart text into numeric values.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CLClient;
using GarraRen;
using Microsoft.Win32;
namespace SyveNia
{
	public enum GUI_CUTTING_MODE
	{
		CUTTING,
		MARKING,
		GRID
	}
	/// <summary>
	/// Each value is a single bit, so options combine. For example, IGNORE_STATUS_AUTO_MAXIMIZE |
	/// ALLOW_SHORT_PURGE is 0x09, and NONE (0) means no option.
	/// </summary>
	[Flags]
	public enum IgnoreWorkflow
	{
		NONE						= 0x00000000,
		IGNORE_STATUS_AUTO_MAXIMIZE	= 0x00000001,
		IGONRE_STATUS_AUTO_MINIMIZE	= 0x00000002,
		ALLOW_LANGUAGE_CREATION		= 0x00000004,
		ALLOW_SHORT_PURGE			= 0x00000008,
		ALLOW_ENG_ACCESS			= 0x00000010
	}

	/// <summary>
	/// With no access modifier this enum is internal, visible only inside this assembly.
	/// </summary>
	enum AMC_COMMANDS
	{
		ACM_DEFAULT,
		ACM_EXCLUDE,
		ACM_PURGECHECK
	}

	[ComVisible(false)]
	public interface HostControl
	{
		CLClient.FineLineAVM VM { get; }
		Mutex AppMutex { get; set; }
		bool Initialized { get; set; }
		Control MarkingSelectControl { get; set; }
		Control CuttingSelectControl { get; set; }

		void UpdateHostData();

		/// <summary>
		/// The first five parameters match the five types of Initilize's foundRecordHandler,
		/// followed by the view model.
		/// </summary>
		void UpdateHostData(ChartCutRecord cutData, ChartMarkRecord markData, string CutTransferHeight, string MarkTransferHeight, bool isMetric, CLClient.FineLineAVM vm);

		void UpdateForMarking();

		void UpdateForCutting();

		void CleanUpMemeory();

		CLClient.FineLineAVM Initilize(Action<string> ServiceLog, Action<ChartCutRecord, ChartMarkRecord, string, string, bool> foundRecordHandler);
		void TicProcessor(bool isError);
	}

	public interface IChartAdapter
	{
		double THC_ARC_VOLTS { get; set; }
		double THC_PIERCE_HGT { get; set; }
		double THC_PROCESS_HGT { get; set; }
		double THC_TRANSFER_HGT { get; set; }
		double THC_PIERCE_TIME { get; set; }
		double MATERIAL { get; set; }
		double CURRENT { get; set; }
		double GAS_COMBO { get; set; }
		double THICKNESS { get; set; }
		double PLASMA_PRESSURE { get; set; }
		double SHIELD_PRESSURE { get; set; }
		double TRAVEL_SPEED { get; set; }
		double KERF { get; set; }
		string ToString();
		/// <summary>
		/// The two overloads differ only in record type. In VmdChartAdapter the mark overload fixes
		/// kerf and pierce time at 0.
		/// </summary>
		void ConvertAll(string transferHeight, bool isMetric, CLClient.FineLineAVM vm, ChartMarkRecord record);
		void ConvertAll(string transferHeight, bool isMetric, CLClient.FineLineAVM vm, ChartCutRecord record);
		double ConvertCoosToGasCombo(string plasma, string shield);
		double ConvertCoosToMaterial(string material);
		double ConvertCoosToThickness(string thickness, bool isImperial);
		bool IsFraction(string thickness);
		bool IsGauge(string thickness, bool isImperial);
		string ConvertGaugeToInches(string thickness);
		string ConvertFractionToInches(string thickness);
	}
}
