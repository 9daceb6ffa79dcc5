/*
 * Keeps the server's settings on disk as one XML record: NvmData holds the values and their
 * defaults, and the NVMManager singleton exposes each one as a property over its current NvmData.
 * The static constructor fixes the file location once. RestoreNVM replaces the in-memory record
 * with the file's contents, or with defaults that it then writes back; WriteNVM saves the
 * in-memory record. Property changes stay in memory until WriteNVM is called, and until RestoreNVM
 * runs every property returns the defaults below.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace CLFServer
{
	[Serializable]
	public class NvmData
	{
		/// <summary>
		/// XmlSerializer builds the object with the parameterless constructor before it reads the
		/// file, so an element the file lacks keeps the value set here.
		/// </summary>
		public bool HideOnOperational = true;
		public byte TorchMask = 0x0F;
		public bool O42 = false;
		public bool O1213 = false;
		public bool O513 = false;
		public bool O617 = false;
		public bool O905 = false;
		public string MaintenanceTime = "23-59-59";
		public string Adapter = "CutLinc";
		public NvmData()
		{
		}
	}
	public sealed class NVMManager
	{
		private static NVMManager self = new NVMManager();
		static readonly string PlatformPath;
		static readonly string Path;
		static readonly string FilePath;

		/// <summary>
		/// Each property reads or writes whichever NvmData instance nvmData holds at the moment, so
		/// the values follow a later RestoreNVM.
		/// </summary>
		public bool HideOnOperational { get { return nvmData.HideOnOperational; } set { nvmData.HideOnOperational = value; } }
		public byte TorchMask { get { return nvmData.TorchMask; } set { nvmData.TorchMask = value; } }
		public bool O42 { get { return nvmData.O42; } set { nvmData.O42 = value; } }
		public bool O1213 { get { return nvmData.O1213; } set { nvmData.O1213 = value; } }
		public bool O513 { get { return nvmData.O513; } set { nvmData.O513 = value; } }
		public bool O617 { get { return nvmData.O617; } set { nvmData.O617 = value; } }
		public bool O905 { get { return nvmData.O905; } set { nvmData.O905 = value; } }
		public string MaintenanceTime { get { return nvmData.MaintenanceTime; } set { nvmData.MaintenanceTime = value; } }
		public string Adapter { get { return nvmData.Adapter; } set { nvmData.Adapter = value; } }

		private NvmData nvmData = new NvmData();

		private NVMManager()
		{
		}

		public static NVMManager Instance
		{
			get
			{
				return self;
			}
		}
		/// <summary>
		/// Any read or parse failure replaces the settings with defaults and writes them.
		/// </summary>
		public void RestoreNVM()
		{
			XmlSerializer xmlser = new XmlSerializer(typeof(NvmData));
			try
			{
				using (FileStream file = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
				{
					// The whole record is swapped at once, so no mix of old and new values is left
					// behind.
					nvmData = (NvmData)xmlser.Deserialize(file);
				}
			}
			catch
			{
				nvmData = new NvmData();
				WriteNVM();
			}
		}

		/// <summary>
		/// Creates the folder if needed and truncates any existing file.
		/// </summary>
		public void WriteNVM()
		{
			XmlSerializer writer = new XmlSerializer(typeof(NvmData));
			if (Directory.Exists(Path) == false)
				Directory.CreateDirectory(Path);
			using (FileStream filestream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
			{
				writer.Serialize(filestream, nvmData);
			}
		}
		static NVMManager()
		{
			PlatformPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			// Mono has no shared documents folder and returns "": the user's documents folder
			// stands in, as CLId does for RootPath on Linux.
			if (PlatformPath.Equals(""))
				PlatformPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			// The result is the documents folder, then CLFServer, then NVM; FilePath adds nvm.xml
			// inside that folder.
			Path = PlatformPath + System.IO.Path.DirectorySeparatorChar + "CLFServer" + System.IO.Path.DirectorySeparatorChar
						+ "NVM";
			FilePath = Path + System.IO.Path.DirectorySeparatorChar + "nvm.xml";
		}
	}
}
