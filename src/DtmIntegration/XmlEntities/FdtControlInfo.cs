/*
 * Describes one control as XML attributes (id, group type, label, tag, enabled flag) plus a nested
 * location element, for XmlSerializer mapping.
 */
using System.Xml.Serialization;

namespace ObriVan.DtmIntegration.XmlEntities
{
    public class FdtControlInfo
    {
        public FdtControlInfo()
        {
            // XmlSerializer runs this constructor before applying attributes, so a control whose
            // XML omits enabled comes out enabled.
            this.Enabled = true;
        }

        [XmlAttribute(AttributeName = "controlId")]
        public string ControlId { get; set; }

        [XmlAttribute(AttributeName = "groupType")]
        public string GroupType { get; set; }

        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }

        [XmlAttribute(AttributeName = "enabled")]
        public bool Enabled { get; set; }
        [XmlElement]
        public LocationInfo Location { get; set; }
    }
}
