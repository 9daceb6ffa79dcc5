/*
 * Holds one network device's settings as strings with defaults; the manager saves lists of these
 * to XML and writes some of the fields to an INI file.
 */
using System;

namespace CLSystemNetworkDefinition
{
    [Serializable]
    public class CLDClientDefinition
    {
        public string Name 		= "Slave";
        public string ObjectID 	= "0";
        public string MAC       = "11:22:33:44:55:66";
        public string DHCP		= "true";
        public string IP		= "0.0.0.0";
        public string SM     	= "255.255.255.0";
        public string UsingRt   = "false";
        public string RtNode    = "0";
        public string CutGroup  = "0";
        public string IsMaster  = "false";
        public string IsHMI     = "false";
    }
}
