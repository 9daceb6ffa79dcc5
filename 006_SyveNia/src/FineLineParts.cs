using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FineLineParts
{
    /// <summary>
    /// The torch whose consumable parts are shown.
    /// </summary>
    public class Torch
    {
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// The part numbers of one torch for one material and current, one record of the parts file.
    /// The static Material and Current hold the chart values whose parts are wanted.
    /// </summary>
    [Serializable]
    public class TorchParts
    {
        public static string Material = "";
        public static string Current = "";

        [XmlAttribute("Torch")]
        public string TorchName { get; set; } = "";
        [XmlAttribute("Material")]
        public string ForMaterial { get; set; } = "";
        [XmlAttribute("Current")]
        public string ForCurrent { get; set; } = "";
        [XmlAttribute]
        public string OuterCap { get; set; } = "";
        [XmlAttribute]
        public string ShieldCap { get; set; } = "";
        [XmlAttribute]
        public string RetainingCap { get; set; } = "";
        [XmlAttribute]
        public string Nozzle { get; set; } = "";
        [XmlAttribute]
        public string SwirlRing { get; set; } = "";
        [XmlAttribute]
        public string Electrode { get; set; } = "";

        public TorchParts()
        {
        }
    }

    /// <summary>
    /// Process-wide list of consumable part numbers, read from FineLineParts.xml beside the
    /// program.
    /// </summary>
    public sealed class FLTorchParts
    {
        private static FLTorchParts self = new FLTorchParts();
        static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FineLineParts.xml");

        private List<TorchParts> records = new List<TorchParts>();

        public static FLTorchParts Instance { get { return self; } }

        public Torch Torch { get; set; } = new Torch();

        /// <summary>
        /// The record of Torch for TorchParts.Material and TorchParts.Current; a record with empty
        /// part numbers when the file lists none.
        /// </summary>
        public TorchParts Parts
        {
            get
            {
                return records.Find(X => X.TorchName == Torch.Name && X.ForMaterial == TorchParts.Material && X.ForCurrent == TorchParts.Current) ?? new TorchParts();
            }
        }

        private FLTorchParts()
        {
        }

        /// <summary>
        /// Reads the parts file; a missing or unreadable file leaves the list empty.
        /// </summary>
        public void DeSerialize()
        {
            XmlSerializer xmlser = new XmlSerializer(typeof(List<TorchParts>), new XmlRootAttribute("FineLineParts"));
            try
            {
                using (FileStream file = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                {
                    records = (List<TorchParts>)xmlser.Deserialize(file);
                }
            }
            catch (Exception e)
            {
                records = new List<TorchParts>();
                Console.WriteLine(e.Message);
            }
        }
    }
}
