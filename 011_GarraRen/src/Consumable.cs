/*
 * Describes one consumable set for XML: its type, amp rating, material and pilot current are
 * stored as attribute strings, and its chart rows are grouped into unit blocks written as Block
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarraRen
{
    [Serializable]
    public class Consumable
    {
        [XmlAttribute]
        public string ConsumableType { get; set; } = ConsumableTypes.Copper.ToString();
        [XmlAttribute]
        public string ConsumableAmpRaiting { get; set; } = "0";
        [XmlAttribute]
        public string Material { get; set; } = "";
        [XmlAttribute]
        public string PilotCurrent { get; set; } = "0";
        [XmlArrayItem("Block")]
        public List<ChartUnitGroup> UnitBlocks { get; set; } = new List<ChartUnitGroup>();
    }
}
