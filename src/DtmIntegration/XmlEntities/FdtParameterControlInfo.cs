/*
 * Extends the common control info with optional tooltip and unit strings read from XML attributes.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtParameterControlInfo : FdtControlInfo
    {
        [XmlAttribute(AttributeName = "tooltip")]
        public string Tooltip { get; set; }

        [XmlAttribute(AttributeName = "unit")]
        public string Unit { get; set; }
    }
}
