/*
 * Holds the selection that the chart manager saves to and restores from nvm.xml, with every
 * property written as an XML attribute. The chosen chart values are kept as text: the manager
 * stores Marking as "True" or "False" from bool.ToString, while the bool properties serialize as
 * "true" or "false".
 */
using System;
using System.Xml.Serialization;

namespace GarraRen
{
    [Serializable]
    public class SelectedNVM
    {
        [XmlAttribute]
        public string Torch { get; set; }
        [XmlAttribute]
        public string Consumable { get; set; }
        [XmlAttribute]
        public string Material { get; set; }
        [XmlAttribute]
        public string Current { get; set; }
        [XmlAttribute]
        public string Thickness { get; set; }
        [XmlAttribute]
        public string Units { get; set; }
        [XmlAttribute]
        public string Marking { get; set; }
        [XmlAttribute]
        public string MarkingGasses { get; set; }
        [XmlAttribute]
        public string MaxCurrent { get; set; }
        [XmlAttribute]
        public bool UsingAPC { get; set; }
        [XmlAttribute]
        public bool UsingBoost { get; set; } = true;
        [XmlAttribute]
        public bool IsChartLocked { get; set; } = true;
        /// <summary>
        /// These defaults come from NvmConsts and remain whenever the attribute is missing from the
        /// file, because XmlSerializer runs the initializers before it reads the attributes.
        /// </summary>
        [XmlAttribute]
        public short NPX { get; set; } = NvmConsts.NPX;
        [XmlAttribute]
        public short LPX { get; set; } = NvmConsts.LPX;
        [XmlAttribute]
        public short WPX { get; set; } = NvmConsts.WPX;
        [XmlAttribute]
        public short CPX { get; set; } = NvmConsts.CPX;
        [XmlAttribute]
        public short H2OVDON { get; set; } = NvmConsts.H2OVDON;
        [XmlAttribute]
        public short H2OACTIVE { get; set; } = NvmConsts.H2OVACTIVE;
        [XmlAttribute]
        public string AppAsy { get; set; } = "";
    }
}
