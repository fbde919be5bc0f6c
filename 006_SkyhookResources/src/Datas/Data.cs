/*
 * Base class for configuration entries, each keyed by a Type string that starts as "default".
 */
using System;

using Skyhook.Xml.Serialize.Attributes;

namespace Skyhook.Resources.Datas
{
    public class Data
    {
        internal bool IsLoaded;

        public Data() 
        {
            Type = "default";
        }

        [XmlTypeAttribute("type")]
        public virtual string Type { get; set; }
    }

}
