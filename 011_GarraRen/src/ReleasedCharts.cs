/*
 * One torch's chart set: its revision, numeric code, system name and consumables; the whole object
 * is the XML root of each torch file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarraRen
{
    [Serializable]
    public class ReleasedCharts
    {
        public string Version { get; set; }
        public int Code { get; set; }
        public string SystemType { get; set; } = "UNKNOWN";
        public List<Consumable> Charts { get; set; } = new List<Consumable>();
    }
}
