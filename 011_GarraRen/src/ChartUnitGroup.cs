/*
 * Groups one unit system's chart rows with the transfer height they share. The units class and
 * transfer height are XML attributes holding text, and each row is written as a Row element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarraRen
{
    [Serializable]
    public class ChartUnitGroup
    {
        [XmlAttribute]
        public string UnitsClass { get; set; } = UnitClass.UNDEFINED.ToString();
        [XmlAttribute]
        public string TransferHeight { get; set; } = "0.0";
        [XmlArrayItem("Row")]
        public List<ChartHeaders> Records { get; set; } = new List<ChartHeaders>();
    }
}
